/*
 * Holds the serialized data for one purchasable pack: its ID, currency type, price and counts.
 * GetClone returns a shallow copy.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseProfile {
    public Sprite image;
    public int id;
    public string purchaseID;
    public MoneyType type;
    public float price;
    public int oldCount;
    public int nowCount;


    public PurchaseProfile GetClone()
    {
        return (PurchaseProfile)this.MemberwiseClone();
    }

}
