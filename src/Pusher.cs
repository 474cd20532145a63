/*
 * A bounce pad. When the player collides with it, it punches its own position 0.2 units down with
 * a spring ease over 0.4 seconds. Player treats it as a jump surface and plays the bounce sound.
 */
using UnityEngine;

public class Pusher : MonoBehaviour
{
    private void OnCollisionEnter(Collision other) {
        if (other.transform.tag.Equals("Player")) {
            iTween.PunchPosition(gameObject, iTween.Hash("y", -0.2f, "time", 0.4f, "easeType", iTween.EaseType.spring));
        }
    }
}
