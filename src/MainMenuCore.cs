/*
 * An empty menu component whose OnEnable hook does nothing.
 */
#region

using UnityEngine;

#endregion

public class MainMenuCore : MonoBehaviour
{
    private void OnEnable()
    {
    }
}
