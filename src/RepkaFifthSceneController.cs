/*
 * Moves an object with no animator in the SceneFifthTurnip scene. Reset or first start restores
 * its position, and the first SceneStart step schedules FinishAll at 16 s. After that, each step
 * moves it along -x until x reaches 700.7 and along +y until y reaches 220.
 */
using UnityEngine;

public class RepkaFifthSceneController : MonoBehaviour
{
    private bool StartScene;
    private bool FinishAll;

    void FixedUpdate()
    {
        if (GameServer._instance.scene == GameScene.SceneFifthTurnip)
        {
            float step = Time.deltaTime * 130.0f;

            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart)
            {
                StartScene = false;
                CancelInvoke();
                FinishAll = false;
                transform.position = new Vector3(785.7f, 86.6f, -1460.4f);

            }
            // SceneStop clears only StartScene; FinishAll stays set, so the motion continues until
            // reset.
            if (GameServer._instance.state == GameState.SceneStop)
            {
                StartScene = false;

            }
            if (GameServer._instance.state == GameState.SceneStart && StartScene == false)
            {
                StartScene = true;
                Invoke("StoptPushAction", 16.0f);
            }

            // The x distance is 85 units (about 0.65 s at 130 per second), and the y distance is
            // 133.4 units (about 1.03 s), so the object moves diagonally first and then straight
            // up.
            if ((transform.position.x > 700.7f) && FinishAll == true)
            {
                transform.position = new Vector3(transform.position.x - step, transform.position.y, transform.position.z);
            }
            if ((transform.position.y < 220.0f) && FinishAll == true)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + step, transform.position.z);
            }


        }

        else
        {

            CancelInvoke("StoptPushAction");
        }
    }

    private void StoptPushAction()
    {
        FinishAll = true;
    }
}
