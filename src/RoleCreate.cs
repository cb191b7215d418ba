using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates one RoleItem per role under its object, side by side.
/// </summary>
public class RoleCreate : MonoBehaviour
{
    public GameObject RoleItem;
    public float ItemWidth = 300f;
    /// <summary>
    /// The items, index = role id - 1.
    /// </summary>
    [HideInInspector]
    public List<GameObject> RoleGameObjList = new List<GameObject>();

    void Awake() {
        for (int i = 0; i < UserDataManager.RoleCoin.Length; i++) {
            GameObject obj = Object.Instantiate(RoleItem);
            obj.transform.parent = transform;
            obj.transform.localPosition = new Vector3(i * ItemWidth, 0, 0);
            obj.GetComponent<RoleUIShow>().RoleID = i + 1;
            RoleGameObjList.Add(obj);
        }
    }
}
