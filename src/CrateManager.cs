using UnityEngine;

/// <summary>
/// This script is linked to the boxes in the cribe and them to give the desired content with right text, audio, and image
/// </summary>
public class CrateManager : MonoBehaviour
{

    public CrateType cratetype;

    public void CratePressed()
    {
        Debug.Log("Pressed" + cratetype);
        // Taps are only forwarded while a scene is started, stopped or idle; during a reset they
        // are ignored.
        if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart)
        {
            Debug.Log("Pressed" + cratetype);
            GameServer._instance.CheckCrateType(cratetype);
        }
    }
}
