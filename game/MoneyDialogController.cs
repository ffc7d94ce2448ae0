using UnityEngine;

/// <summary>
/// Tells the player that the money is short, by how much, and offers the Shop.
/// </summary>
public class MoneyDialogController
{
    public static void OpenDialog(int Price, string Text)
    {
        // Money defaults as in Garage_Truck_Buy
        int Missing = Price - PlayerPrefs.GetInt("UserMoney", 100);
        AndroidDialog dialog = AndroidDialog.Create("Not enough Money!", Text + "Price: $" + Price + "\nYou need $" + Missing + " more.", "Shop", "Back");
        dialog.ActionComplete += OnDialogClose;
    }

    static void OnDialogClose(AndroidDialogResult result)
    {
        if (result == AndroidDialogResult.YES)
        {
            Application.LoadLevel("Shop");
        }
    }
}
