using UnityEngine;

public class Characters : MonoBehaviour
{
    public int id;
    public int price;//preco na loja de herois
}
