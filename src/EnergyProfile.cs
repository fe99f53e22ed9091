/*
 * Holds the serialized data for one energy pack: its image, price and currency, and its old and
 * new counts. GetClone returns a shallow copy.
 */
using UnityEngine;

[System.Serializable]
public class EnergyProfile {
    public Sprite image;
    public int id;
    public string propID;
    public MoneyType costType;
    public float price;
    public int oldCount;
    public int nowCount;


    public EnergyProfile GetClone()
    {
        return (EnergyProfile)this.MemberwiseClone();
    }

}
