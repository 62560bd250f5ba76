/*
 * Moves a dog in the SceneTherdTurnip scene on each physics step, following GameServer's shared
 * state. The first SceneStart step schedules three callbacks: walking is enabled at 0.8 s, pulling
 * starts at 3 s, and pulling stops at 14 s. Between 0.8 s and 3 s the dog runs, stepping +x until
 * x reaches 220 and -z until z reaches -1450. StartPush then freezes movement until the next
 * reset, and leaving the scene cancels all three callbacks.
 */
using UnityEngine;

public class DogTherdSceneController : MonoBehaviour
{

    public Animator anim;

    private bool StartScene;
    private bool StartWalk;
    private bool StartPush;

    /// <summary>
    /// Inspector-editable speed in units per second. At the default of 5, the 2.2 s walking window
    /// moves the dog about 11 units on each axis, so the 220 and -1450 bounds apply only with a
    /// larger speed.
    /// </summary>
    public float speed = 5.0f;
    

    void FixedUpdate()
    {
        if (GameServer._instance.scene == GameScene.SceneTherdTurnip)
        {

            float step = Time.deltaTime * speed;

            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart)
            {
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);
                StartWalk = false;
                StartScene = false;
                CancelInvoke();
                StartPush = false;
                transform.position = new Vector3(-7.7f, 79.3f, -1252.2f);
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            // Unlike reset, SceneStop leaves StartScene, StartWalk and StartPush set, so returning
            // to SceneStart does not reschedule the callbacks.
            if (GameServer._instance.state == GameState.SceneStop)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);


            }
            if (GameServer._instance.state == GameState.SceneStart)
            {
                if (StartScene == false)
                {
                    StartScene = true;
                    Invoke("StartWalkAction", 0.8f);
                    Invoke("StartPushAction", 3.0f);
                    Invoke("StoptPushAction", 14.0f);


                }

                // Both axis checks use the same flags, so the dog moves diagonally until one bound
                // is met and then along the other axis only.
                if (transform.position.x < 220.0f && StartScene && StartWalk && StartPush == false)
                {
                    
                    anim.SetBool("run", true);
                    transform.localEulerAngles = new Vector3(0, 90, 0);
                    transform.position = new Vector3(transform.position.x + step, transform.position.y, transform.position.z);
                }

               


                // Movement requires StartWalk from the 0.8 s timer and stops once StartPush is set
                // by the 3 s timer.
                if (transform.position.z > -1450.0f && StartScene && StartWalk && StartPush == false)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - step);


                }
            }


        }

        else
        {
            // Cancels each named timer so a pending callback cannot fire in another scene.
            CancelInvoke("StartWalkAction");
            CancelInvoke("StoptPushAction");
            CancelInvoke("StartPushAction");
        }


    }

    private void StoptPushAction()
    {
        anim.SetBool("pull", false);
        transform.localEulerAngles = new Vector3(0, 270, 0);
    }

    private void StartWalkAction()
    {
        StartWalk = true;
        anim.SetBool("walk", true);
    }
    private void StartPushAction()
    {
        StartPush = true;
        anim.SetBool("walk", false);
        anim.SetBool("pull", true);
        transform.localEulerAngles = new Vector3(0, 180, 0);
    }

}
