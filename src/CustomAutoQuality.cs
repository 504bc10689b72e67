/*
 * Empty component: Start and Approxquality have no body.
 */
using UnityEngine;

public class CustomAutoQuality : MonoBehaviour
{
    private void Start()
    {
    }

    private void Approxquality()
    {
    }
}
