using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Auto-generated sequence
        DG.Tweening.Sequence sequence = DOTween.Sequence();
        sequence.Append(target.DOMoveY(2, 1)); // Inserts a MoveY tween at 0 seconds
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1)); // Adds a Rotation tween together with the previous one
        sequence.Append(target.DOScaleY(0.2f, 1)); // Adds a ScaleY tween after the previous ones
        // Duration() is 2 seconds here, from the two appended 1-second steps, so MoveX spans the
        // whole sequence.
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative()); // Inserts a MoveX relative tween, with the same duration as the whole sequence, at 0 seconds
        sequence.SetLoops(4, LoopType.Yoyo); // Set the whole Sequence to loop 4 times
    }
}
