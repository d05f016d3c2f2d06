/*
 * Drops an object at a fixed speed; once it passes below zero height it plays a random clip,
 * spawns the prefab there, and respawns at height 50.
 */
using UnityEngine;

[System.Serializable]
public class FallingObject : MonoBehaviour
{
    public GameObject prefab;
    /// <summary>
    /// Units per second, scaled by frame time; the default 0 leaves the object still.
    /// </summary>
    public int speed = 0;
    public AudioClip clip1;
    public AudioClip[] audioClips;

    void Start()
    {
    }


    void Update () {
        var new_y = transform.position.y - speed*Time.deltaTime;
        transform.position = new Vector3 (transform.position.x, new_y, transform.position.z);
        if (transform.position.y < 0)
        {
            audio.PlayOneShot(audioClips[Random.Range(0,audioClips.Length)]);
            Instantiate(prefab, transform.position, Quaternion.identity);
            Vector3 pos = transform.position;
            pos.y = 50;
            transform.position = pos;
            pos = transform.position;
            // The integer Range excludes 60, so x lands on a whole number from 0 to 59.
            pos.x = Random.Range(0,60);
            transform.position = pos;
            pos = transform.position;
            pos.z = -16;
            transform.position = pos;
        }
    }
}
