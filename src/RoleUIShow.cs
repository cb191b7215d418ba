/*
 * Shows one role's locked state: the lock and price are visible only while the role is not in the
 * unlocked list. Prices below 10000 show as coin counts; higher ones map to a store product ending
 * in price % 10000, so 10002 gives suffix 2, and show the store's price if known, else the
 * previous text stays.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One role in the role scroll: its lock and price while locked.
/// </summary>
public class RoleUIShow : MonoBehaviour
{
    public int RoleID;
    public GameObject Lock;
    public Text txtPrice;

    void Start() {
        SetShowState();
    }

    public void SetShowState() {
        bool unlocked = UserDataManager.Instance.GetUnlockRoleList().Contains(RoleID);
        Lock.SetActive(!unlocked);
        txtPrice.gameObject.SetActive(!unlocked);
        if (unlocked) {
            return;
        }
        int price = UserDataManager.Instance.GetRoleCoin(RoleID);
        if (price < 10000) {
            txtPrice.text = price.ToString();
        }
        else {
            string productId = "com.dalnorex.pritarex.skylantern.role_" + price % 10000;
            string storePrice;
            if (UserDataManager.DictProductInfo.TryGetValue(productId, out storePrice)) {
                txtPrice.text = storePrice;
            }
        }
    }
}
