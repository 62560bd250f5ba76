/*
 * Drives a dog in the SceneForthTurnip scene once per frame, using GameServer's shared scene and
 * state. Reset or first start clears the animation flags, cancels its timers and faces it at 180
 * degrees, but leaves its position alone. The first SceneStart frame turns it to 270 degrees,
 * starts pulling at 3 s, and at 16 s stops pulling and turns it back to 270. It never moves.
 */
using UnityEngine;

public class DogForthSceneController : MonoBehaviour
{

    public Animator anim;

    private bool StartScene;

    // Update is called once per frame
    void Update()
    {
        if (GameServer._instance.scene == GameScene.SceneForthTurnip)
        {

            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart)
            {
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);
                StartScene = false;
                CancelInvoke();
                // Only rotation is restored here; the position stays wherever the scene placed the
                // dog.
                transform.localEulerAngles = new Vector3(0, 180, 0);

            }
            if (GameServer._instance.state == GameState.SceneStop)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
                StartScene = false;
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);
            }



            // StartScene limits scheduling to once per SceneStart; SceneStop clears it, so the
            // timers can be scheduled again.
            if (GameServer._instance.state == GameState.SceneStart && StartScene == false)
            {
                StartScene = true;
                transform.localEulerAngles = new Vector3(0, 270, 0);
                Invoke("StartPushAction", 3.0f);
                Invoke("StoptPushAction", 16.0f);
            }


        }

        else
        {

            CancelInvoke("StoptPushAction");
            CancelInvoke("StartPushAction");
        }


    }

    private void StoptPushAction()
    {
        anim.SetBool("pull", false);
        transform.localEulerAngles = new Vector3(0, 270, 0);
    }
    private void StartPushAction()
    {
        transform.localEulerAngles = new Vector3(0, 180, 0);
        anim.SetBool("walk", false);
        anim.SetBool("pull", true);
    }

}
