/*
 * Fills the store's price labels each time the store panel becomes active, asking
 * ExternalInterfaceHandler for one string per product by index: 0 for no ads, 1 for vehicles, 2
 * for levels and 3 for levels plus vehicles. Labels left unassigned are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour
{
    public Text txt_Levels_Buy;
    public Text txt_Vehicles_Buy;
    public Text txt_LevelsVehicles_Buy;
    public Text txt_NoAds_Buy;

    void OnEnable()
    {
        SetData();
    }

    void SetData()
    {
        if (txt_Levels_Buy)
        {
            txt_Levels_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
        }

        if (txt_LevelsVehicles_Buy)
        {
            txt_LevelsVehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
        }

        if (txt_Vehicles_Buy)
        {
            txt_Vehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
        }
        
        if (txt_NoAds_Buy)
        {
            txt_NoAds_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
        }
    }
}
