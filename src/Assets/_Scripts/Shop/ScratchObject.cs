/*
 * Exposes a public OnEndClearing method whose body is empty.
 */
using UnityEngine;

public class ScratchObject : MonoBehaviour
{
    public void OnEndClearing()
    {

    }
}
