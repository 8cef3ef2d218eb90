/*
 * Each frame writes the name of the current weapon to btnText, indexing WeaponLists by
 * CurrentWeapon, and does nothing unless a WeaponController sits on this object.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HWRWeaponSystem
{
    public class TankHUD : MonoBehaviour
    {
        [SerializeField]
        private Text btnText;

        private int currentWeapon;
        private WeaponController weaponManager;


        void Start()
        {
            weaponManager = GetComponent<WeaponController>();
        }


        void Update()
        {
            if (!weaponManager) { return; }

            currentWeapon = weaponManager.CurrentWeapon;

            btnText.text = weaponManager.WeaponLists[currentWeapon].name;
        }
    }
}
