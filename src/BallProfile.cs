/*
 * Holds the serialized data for one ball: display, material, stats and price. Ownership is kept in
 * PlayerPrefs instead of a field, so it persists between sessions.
 */
using UnityEngine;

[System.Serializable]
public class BallProfile
{
    public int id;
    public string ballID;
    public string name;
    public Sprite imageSprite;
    public Material mat;
    public float speed;
    public float grip;
    public MoneyType costType;
    public int price;

    public BallProfile GetClone()
    {
        return (BallProfile)this.MemberwiseClone();
    }

    public bool IsBuy
    {
        get
        {
            // The key is built from the ball's name, not its id. Two profiles with the same name
            // share one ownership flag.
            string isBuy = PlayerPrefs.GetString("Ball_" + this.name, "false");            
            return bool.Parse(isBuy);
        }

        set
        {
            // This writes "True" or "False", which bool.Parse reads back regardless of case.
            PlayerPrefs.SetString("Ball_"+ this.name, value.ToString());
        }
    }

    
}
