/*
 * Holds myProcess, the Image set on the loading box.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLoadLevel : MonoBehaviour
{
    public Image myProcess;
}
