/*
 * Deactivates its own GameObject as soon as it loads, so the object starts hidden.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
