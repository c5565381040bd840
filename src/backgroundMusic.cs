/*
 * Keeps its GameObject, and whatever it plays, alive across scene loads.
 */
using UnityEngine;

public class backgroundMusic : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
