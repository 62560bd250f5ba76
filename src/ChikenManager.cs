/*
 * Click handler that forwards a chicken press to GameServer.PlayChiken, but only while the shared
 * state is SceneStart, SceneStop or SceneFirstStart.
 */
using UnityEngine;

public class ChikenManager : MonoBehaviour
{

    public void ChikenPressed()
    {

        Debug.Log("ChikenPressed");
        if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart)
        {
            Debug.Log("Chiken Pressed+++---+++");
            GameServer._instance.PlayChiken();
        }

    }
}
