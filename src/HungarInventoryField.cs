/*
 * Shows one weapon slot with the panel's icon for that weapon and the player's ammo count, tinted
 * with the panel's warning color when the ammo is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class HungarInventoryField : MonoBehaviour
{
    public Image Icon;
    public Text AmmoCount;
    private HungarInventoryPanel _panel;
    private int _weaponId = -1;

    public void Show(HungarInventoryPanel panel, int weaponId)
    {
        _panel = panel;
        _weaponId = weaponId;
        Refresh();
    }

    public void Refresh()
    {
        // -1 means Show has not been called yet, so there is no panel or weapon to read.
        if (_weaponId == -1) return;
        Icon.sprite = _panel.WeaponIcons[_weaponId];
        AmmoCount.text = PlayerInfo.GetWeaponAmmo(WeaponList.items[_weaponId].currentWeapon).ToString();
        Icon.color = PlayerInfo.GetWeaponAmmo(WeaponList.items[_weaponId].currentWeapon) <= 0 ? _panel.WarningColor : _panel.NormalColor;
    }
}
