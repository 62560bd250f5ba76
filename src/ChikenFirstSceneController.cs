/*
 * Drives a scripted chicken in the SceneFirstChiken scene by polling GameServer's shared scene and
 * state on every physics step. Reset or first start snaps it back to a fixed pose with the egg
 * hidden. Entering SceneStart schedules two timed callbacks: one starts the egg animation at 3 s,
 * and one at 9 s reveals the egg and unlocks movement. The chicken then walks along negative z
 * until z reaches -1200, and once the audio player reports idle it writes SceneStop back to the
 * shared state. Leaving the scene cancels both pending callbacks.
 */
using UnityEngine;

public class ChikenFirstSceneController : MonoBehaviour
{

    public Animator anim;

    public GameObject egg;

    /// <summary>
    /// Guards that the Invoke pair is scheduled once per SceneStart; reset and SceneStop both clear
    /// it, so a later SceneStart schedules the pair again.
    /// </summary>
    private bool StartScene;
    /// <summary>
    /// Set only by StoptPushAction and cleared only on reset or first start, so it stays true
    /// across SceneStop.
    /// </summary>
    private bool StartMove;

    void FixedUpdate()
    {
        if (GameServer._instance.scene == GameScene.SceneFirstChiken)
        {

            // Scaled by deltaTime so the speed is 130 units per second; with a 0.02 s physics step
            // that is 2.6 units per call.
            float step = Time.deltaTime * 130.0f;

            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart)
            {
                anim.SetBool("egg", false);
                anim.SetBool("walk", false);
                egg.SetActive(false);
                StartScene = false;
                StartMove = false;
                transform.position = new Vector3(389.0f, 67.6f, -970.0f);
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            if (GameServer._instance.state == GameState.SceneStop)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
                StartScene = false;
                anim.SetBool("egg", false);
                anim.SetBool("walk", false);

            }
            if (GameServer._instance.state == GameState.SceneStart)
            {
                if (StartScene == false)
                {
                    StartScene = true;
                
                    // Invoke looks the methods up by name, so renaming StartPushAction or
                    // StoptPushAction silently breaks these timers.
                    Invoke("StartPushAction", 3.0f);
                    Invoke("StoptPushAction", 9.0f);


                }


                if (StartMove == true)
                {
                    if (transform.position.z > -1200.0f)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - step);
                        anim.SetBool("walk", true);
                    }
                    else
                    {
                        anim.SetBool("walk", false);
                    }

                    // This check runs only after StartMove is set, so the scene cannot stop before
                    // the egg has appeared at 9 s.
                    if (AudioClipsManager._instance.checkIfAudioPlayerBusy() == false)
                    {
                        GameServer._instance.state = GameState.SceneStop;
                    }

                }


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
        anim.SetBool("egg", false);
        egg.SetActive(true);
        StartMove = true;
    }
    private void StartPushAction()
    {
        anim.SetBool("walk", false);
        anim.SetBool("egg", true);
    }
}
