/*
 * Stretches this object's GUI texture into a full-width bar along the top screen edge, sized from
 * screen height, and sets GUI depth 10 for its OnGUI.
 */
using UnityEngine;

public class topBackground : MonoBehaviour
{
    int lifeSize = 40;

    public void Start()
    {
        // Integer division happens before rounding, e.g. height 600 gives 60-10=50 pixels.
        lifeSize = Mathf.RoundToInt(Screen.height/10)-10;

        Vector3 position = guiTexture.transform.position;
        position.y = 1;
        guiTexture.transform.position = position;

        Rect inset = guiTexture.pixelInset;
        inset.x = 0;
        // With position y at 1 (top edge), a negative inset makes the bar hang downward.
        inset.y = -lifeSize;
        inset.width = Screen.width;
        inset.height = lifeSize;
        guiTexture.pixelInset = inset;
    }

    public void Update()
    {

    }

    public void OnGUI() {
        GUI.depth = 10;
    }
}
