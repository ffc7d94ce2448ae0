using UnityEngine;

[System.Serializable]
public class Products
{
    //We are going to use this enum and array to let player know what to collect, plant or process!
    public enum ProductType
    {
        SEED,
        WHEAT,
        CORN,
        CARROT,
        WATERMELONE,
        PUMPKIN,
        FLOUR,
        FOOD
    };

    public ProductType productType;
    public int BuyPrice;
    public int SelsPrice;
}
