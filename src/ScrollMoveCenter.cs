/*
 * Snaps the role scroll so one role sits at the centre and keeps the choose and unlock buttons in
 * step. Start moves to the saved current role; ending a drag sets IsMove, and the next Update
 * picks the nearest role, snaps to it, refreshes every role item and sets which button is usable.
 * Position and id relate by x = -(id - 1) × ItemWidth.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// On the role scroll's content (with RoleCreate): centres the nearest role when a drag ends.
/// </summary>
public class ScrollMoveCenter : MonoBehaviour, IEndDragHandler
{
    public bool IsMove;

    RoleCreate roleCreate;

    float Spacing {
        get { return roleCreate.ItemWidth; }
    }

    void Awake() {
        roleCreate = GetComponent<RoleCreate>();
    }

    void Start() {
        MoveTo(UserDataManager.Instance.CurrentRole);
        IsMove = true;
    }

    void Update() {
        if (!IsMove) {
            return;
        }
        int roleId = GetRoleID();
        MoveTo(roleId);
        for (int i = 0; i < roleCreate.RoleGameObjList.Count; i++) {
            roleCreate.RoleGameObjList[i].GetComponent<RoleUIShow>().SetShowState();
        }
        bool unlocked = UserDataManager.Instance.GetUnlockRoleList().Contains(roleId);
        MainManager main = MainManager.Instance;
        if (main != null) {
            main.bot_choose.GetComponent<Button>().interactable = unlocked;
            main.bot_unlock.GetComponent<Button>().interactable = !unlocked;
        }
        IsMove = false;
    }

    /// <summary>
    /// The role id nearest the centre.
    /// </summary>
    public int GetRoleID() {
        // With width 300, x = -420 gives round(1.4) + 1 = 2; the result is clamped to 1..6 for the
        // six prices.
        int id = Mathf.RoundToInt(-transform.localPosition.x / Spacing) + 1;
        return Mathf.Clamp(id, 1, UserDataManager.RoleCoin.Length);
    }

    public void OnEndDrag(PointerEventData eventData) {
        IsMove = true;
    }

    void MoveTo(int roleId) {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(-(roleId - 1) * Spacing, pos.y, pos.z);
    }
}
