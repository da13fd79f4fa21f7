/*
 * Handles the in-game buttons. It rolls the dice, steps the camera zoom, and opens the stats or
 * pause screens. The score buttons are passed on to Utilidades.ClickScore.
 */
using UnityEngine;

public class MenuGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        GameObject g = UICamera.selectedObject;

        switch (g.name)
        {
            case "Roll":
                // A roll is only accepted while the touch state is Idle, and mark 1 is cleared
                // before the dice are thrown.
                if (AppScript.touchstate == TouchState.Idle)
                {
                    AppScript.touchstate = TouchState.Idle;
                    AppScript.DeleteMark(1);
                    AppScript.LanzarDados();
                }
                break;

            case "Zoom":
                // Each press moves to the next of three heights. Above the start height it targets
                // just below that height. Between the start height and posCamMin it targets just
                // below posCamMin. At or below posCamMin it goes back up to posCamMax. The 0.1
                // offset makes the next press fall into the next branch.
                if (Camera.main.transform.position.y > AppScript.tap.startPosition.y)
                {
                    AppScript.tap.targetPosition.y = AppScript.tap.startPosition.y - 0.1f;
                }
                else
                    if (Camera.main.transform.position.y > AppScript.posCamMin.y)
                    {
                        AppScript.tap.targetPosition.y = AppScript.posCamMin.y - 0.1f;
                    }
                    else
                    {
                        AppScript.tap.targetPosition.y = AppScript.posCamMax.y;
                    }
                break;
            case "Console":
                AppScript.SetMode(AppMode.Stats, false);
                AppScript.SetUIMode(UIMode.Stats, false);
                break;

            // Pause and Options open the same pause screen.
            case "Pause":
                AppScript.SetMode(AppMode.Options, false);
                AppScript.SetUIMode(UIMode.Pause, false);
                break;

            case "Options":
                AppScript.SetMode(AppMode.Options, false);
                AppScript.SetUIMode(UIMode.Pause, false);
                break;

            //Botones de score
            case "ScoreButton":
                Utilidades.ClickScore(g);
                break;
            case "ScoreButton2":
                Utilidades.ClickScore(g);
                break;
        }
    }
}
