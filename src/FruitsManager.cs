/*
 * Click handler that logs the fruit type and passes it to GameServer.CheckFruitsType, only while
 * the shared state is SceneStart, SceneStop or SceneFirstStart.
 */
using UnityEngine;

public class FruitsManager : MonoBehaviour
{

    /// <summary>
    /// Set per instance in the inspector; it is the only data sent to the server on a press.
    /// </summary>
    public FruitsType fruittype;

    public void FruitsPressed()
    {
        Debug.Log("Pressed" + fruittype);
        if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart)
        {
            Debug.Log("Pressed" + fruittype);
            GameServer._instance.CheckFruitsType(fruittype);
        }
    }
}
