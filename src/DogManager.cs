/*
 * Click handler that forwards a dog press to GameServer.PlayDog only while the shared state is
 * SceneStart, SceneStop or SceneFirstStart; in other states it only logs.
 */
using UnityEngine;

public class DogManager : MonoBehaviour
{

    

    public void DogPressed()
    {
        Debug.Log("DogPressed");
        if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart)
        {
            Debug.Log("DaughterPressed+++---+++");
            GameServer._instance.PlayDog();
        }

    }
}
