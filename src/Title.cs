/*
 * Shows a centered title button that loads the story scene.
 */
using UnityEngine;

[System.Serializable]
public class Title : MonoBehaviour
{
    public GUISkin customSkin;
    public int buttonW = 100;
    public int buttonH = 50;
    
    public float halfScreenW;
    public float halfButtonW;
    
    void Start(){
        //my screen width
        halfScreenW = Screen.width/2;
        // Integer division happens before the float store, so a button width of 101 gives 50.
        halfButtonW = buttonW/2;
    }//end Start

    
     void OnGUI () {
        GUI.skin = customSkin;
        
        print("screenW = " + Screen.width);
        print("halfScreenW = " + halfScreenW);
        // The halves are cached in Start, so a later screen resize does not recenter the button.
        if (GUI.Button(new Rect(halfScreenW - halfButtonW, 500, buttonW, buttonH), "Get ready"))
        {
            Application.LoadLevel("story");
        }
        
    }// end OnGUI

}//end class
