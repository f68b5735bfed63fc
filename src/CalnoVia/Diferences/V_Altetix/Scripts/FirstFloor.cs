/*
 * Keeps the renderers of the ground floor's building in matBuilding.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstFloor : MonoBehaviour
{
    public List<Renderer> matBuilding;
}
