/*
 * Receives the results of starting and stopping recording, and mirrors them into
 * ReplayManager.RecordState and the two buttons. While recording is on, StartRecord is hidden and
 * StopRecord is shown; otherwise the reverse. A failed stop leaves recording marked on, and a
 * failed start leaves it off.
 */
using UnityEngine;

public class PlatformCallback:MonoBehaviour
{
    public GameObject StartRecord;
    public GameObject StopRecord;
    public void StartRecordingSuccess()
    {
        ReplayManager.RecordState = true;
        StartRecord.SetActive(false);
        StopRecord.SetActive(true);
    }
    public void StartRecordingFail()
    {
        ReplayManager.RecordState = false;
        StartRecord.SetActive(true);
        StopRecord.SetActive(false);
    }

    public void StopRecordingSuccess()
    {
        ReplayManager.RecordState = false;
        StartRecord.SetActive(true);
        StopRecord.SetActive(false);
    }

    public void StopRecordingFail()
    {
        ReplayManager.RecordState = true;
        StartRecord.SetActive(false);
        StopRecord.SetActive(true);
    }
}
