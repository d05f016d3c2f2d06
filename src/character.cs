using UnityEngine;

[System.Serializable]
public class character : MonoBehaviour {

    public float lastX;
    public bool isMoving;
    
    public GameObject explosion;
    public AudioClip clip1;
    public AudioClip clip2;
    public GUIText hitCounter;
    public int numSteins;
    public int health;
    public bool hasLost;
    public GUIText healthCounter;

    void Start()
    {
        animation.Stop();
    }

    void Update ()
    {
        string healthText = "";
        string score = "";

        //get mouse position
        float mousePos = Input.mousePosition.x / 20;

        //set position of the character
        Vector3 pos = transform.position;
        pos.x = mousePos;
        transform.position = pos;

        //if mouse position changes, move animation
        if (lastX != transform.position.x) {
            // isMoving is set when the x starts changing and cleared once it holds still, so steady
            // movement keeps step; a playing catch animation is never interrupted.
            if (!isMoving)
            {
                isMoving = true;
                    if (!animation.IsPlaying("catch")){
                        animation.CrossFade("step");
                    }
                
            }
        }//end if(lastX != mousePos)
        else if (isMoving)
            {
                isMoving = false;
                    if (!animation.IsPlaying("catch")){
                        animation.CrossFade("idle");
                    }
                
            }


        //lose condition
        if (health < 1)
            hasLost = true;

        //set last pos
        lastX = transform.position.x;

        //count steins
        score = "Steins caught: " + numSteins.ToString();
        hitCounter.text = score;

        healthText = "Health left: " + health.ToString();
        healthCounter.text = healthText;

        //win condition

        if (numSteins >= 10)
        {
            Application.LoadLevel("end");
        }
        


    }//end update

    void OnCollisionEnter(Collision col) {
        //bombs
        if (col.gameObject.CompareTag("bomb"))
        {
            //make some noise
            audio.PlayOneShot(clip2);
            // The explosion spawns at the character's own position, not the bomb's.
            Instantiate(explosion, collider.gameObject.transform.position, Quaternion.identity);
            //take away health
            health = health - 1;
            Debug.Log("here");
        }
        else if (col.gameObject.CompareTag("stein"))
        {
            audio.PlayOneShot(clip1);
            numSteins = numSteins + 1;
            animation.CrossFade("catch");
        }
        
        //move object pos
        Vector3 pos = col.gameObject.transform.position;
        pos.y = 50;
        col.gameObject.transform.position = pos;
        pos = col.gameObject.transform.position;
        pos.z = -16;
        col.gameObject.transform.position = pos;
        pos = col.gameObject.transform.position;
        pos.x = Random.Range(0,60);
        col.gameObject.transform.position = pos;

    }//end OnCollisionEnter

   void OnGUI()
   {
        if (hasLost == true)
        {
            // Setting timeScale to zero stops deltaTime-driven falling while the restart button
            // shows.
            Time.timeScale = 0.0f;
            
            int w = 150;
            int h = 50;
            
            float halfScreenW = Screen.width/2;
            float halfButtonW = w/2;
            
            if (GUI.Button(new Rect(halfScreenW - halfButtonW, Screen.height * 0.8f, w, h), "Catch more steins?"))
            {
                numSteins = 0;
                // Restart always restores health to 2, whatever the inspector value was.
                health = 2;
                hasLost = false;
                //resume time
                Time.timeScale = 1.0f;
                

            }//end if gui button
        }//end if has lost
   }//end OnGUI

void Main ()
{
    // Unity never calls a method named Main, so health keeps its serialized value.
    health = 2;
}



}//end class character
