/*
 * Holds the same three public fields as M_VAR: an int, a float and a string.
 */
using UnityEngine;

public class M_VAR2 : MonoBehaviour {

    public int i_param;
    public float f_param;
    public string s_param;

}
