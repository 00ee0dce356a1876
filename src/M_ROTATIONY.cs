/*
 * Snaps this object's rotation back to zero on all three axes each time rotateY is called.
 */
using UnityEngine;

public class M_ROTATIONY : MonoBehaviour {

    public void rotateY () {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
