/*
 * Animates a character in the SceneFifthTurnip scene from GameServer's shared scene and state on
 * each physics step. Reset or first start restores its position and rotation and cancels pending
 * callbacks. The first SceneStart step turns it to 270 degrees, then schedules the pull animation
 * at 3 s and the FinishAll flag at 16 s. Once FinishAll is set, it slides along negative x until x
 * reaches 122.5, whatever the current state.
 */
using UnityEngine;

public class DaughterFifthTurnipSceneController : MonoBehaviour
{

    public Animator anim;

    private bool FinishAll;
    private bool StartScene;

    void FixedUpdate()
    {
        if (GameServer._instance.scene == GameScene.SceneFifthTurnip)
        {

            float step = Time.deltaTime * 130.0f;

            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart)
            {
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);
                StartScene = false;
                // CancelInvoke with no arguments drops every pending Invoke on this behaviour,
                // including both scene timers.
                CancelInvoke();
                FinishAll = false;
                transform.position = new Vector3(322.5f, 68.3f, -1432.3f);
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            if (GameServer._instance.state == GameState.SceneStop)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
                StartScene = false;
                anim.SetBool("walk", false);
                anim.SetBool("pull", false);

            }


            // Runs once per SceneStart because of StartScene; SceneStop clears StartScene but does
            // not cancel callbacks already pending.
            if (GameServer._instance.state == GameState.SceneStart && StartScene == false)
            {
                StartScene = true;
                transform.localEulerAngles = new Vector3(0, 270, 0);
                Invoke("StartPushAction", 3.0f);
                Invoke("StoptPushAction", 16.0f);
            }


            // From the reset x of 322.5 this is 200 units, which at 130 units per second takes
            // about 1.5 s.
            if ((transform.position.x > 122.5f) && FinishAll == true)
            {
                transform.position = new Vector3(transform.position.x - step, transform.position.y, transform.position.z);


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
        FinishAll = true;
    }
    /// <summary>
    /// Faces the character back to 180 degrees before switching from walk to pull.
    /// </summary>
    private void StartPushAction()
    {
        transform.localEulerAngles = new Vector3(0, 180, 0);
        anim.SetBool("walk", false);
        anim.SetBool("pull", true);
    }

}
