using UnityEngine;

public class BasketScript : MonoBehaviour
{
    public enum TeamBasket
    {
        Team1, Team2
    }

    public TeamBasket teamBasket;
    public int score;

    public void IncrementBasket()
    {
        score++;
    }

    public void DecrementBasket()
    {
        score--;
    }
}
