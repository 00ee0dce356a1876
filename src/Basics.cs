using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    void Start()
    {
        // Initialise DOTween before any tween is created, with safe mode on and only errors
        // logged.
        DG.Tweening.DOTween.Init(false, true,  LogBehaviour.ErrorsOnly);
        // Moves cubeA to the relative position of -2,2 *over 1 second* and infinitely yoyoes (returns at the end)
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // cubeB moves exactly the same, but does so using DOTween.To
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
