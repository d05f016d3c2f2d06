/*
 * Destroys its game object once its particle system stops being alive.
 */
using UnityEngine;

[System.Serializable]
public class DestroyParticleSystem : MonoBehaviour {
  void Start () {
  }

  void Update () {
  }

  void LateUpdate () {
  if (!particleSystem.IsAlive())
  Destroy(gameObject);
  }
}
