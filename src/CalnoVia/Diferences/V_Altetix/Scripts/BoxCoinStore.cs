/*
 * When the coin store opens, CallStart calls Modules.UpdatePlayerCoin with an amount of zero.
 */
using UnityEngine;

public class BoxCoinStore : MonoBehaviour
{
    public void CallStart()
    {
        Modules.UpdatePlayerCoin(0, false);
    }
}
