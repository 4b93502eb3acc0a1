/*
 * Drives two sets of background asteroids with DOTween tweens, all started from Awake. The four
 * start-up asteroids are scattered over the view and drift once up to local y 15 while spinning
 * forever. The seven looping asteroids start at y -15 and rise to y 15 again and again. Each time
 * one finishes a pass, AsteroidMoveAnimationComplete gives it a new random x before the restarting
 * loop carries it up again. All positions are local, so the asteroids move with their parent. The
 * serialized arrays must hold at least four and seven transforms, because the indexes are fixed.
 */
using UnityEngine;
using DG.Tweening;

public class AsteroidsAnimation : MonoBehaviour
{
    [SerializeField]
    private Transform[] asteroids;
    [SerializeField]
    private Transform[] startUpAsteroids;

    /// <summary>
    /// Bounds of the random local x given to the looping asteroids, both at start and on every
    /// pass.
    /// </summary>
    float lowerHorizontalRange = -10f;
    float higherHorizontalRange = 10f;
    /// <summary>
    /// Tween durations in seconds: a larger value means a slower asteroid.
    /// </summary>
    float lowerMovingDuration = 10f;
    float higherMovingDuration = 20f;
    /// <summary>
    /// Time in seconds for one full turn: a duration of 10 means 36 degrees per second, and a
    /// duration of 30 means 12 degrees per second.
    /// </summary>
    float lowerRotationDuration = 10f;
    float higherRotationDuration = 30f;

    void Awake()
    {
        // Both run in Awake, so the tweens are created before the first frame is drawn.
        StartInitialAsteroidsAnimation();
        StartAsteroidsAnimation();
    }

    void StartInitialAsteroidsAnimation()
    {
        // Placed anywhere in x -8..8 and y -5..5, then it rises once to y 15 in 5 to 10 seconds
        // with no loop; for example, from y -5 in 10 seconds it covers 20 units at 2 units per
        // second.
        startUpAsteroids[0].localPosition = new Vector3(Random.Range(-8f, 8f), Random.Range(-5f, 5f), 0f);
        startUpAsteroids[0].DOLocalMoveY(15f, Random.Range(5f, 10f)).SetEase(Ease.Linear);
        // Incremental loops with FastBeyond360 add another 360 degrees on each cycle, so the spin
        // continues without snapping back; a loop count of -1 means it repeats forever.
        startUpAsteroids[0].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        startUpAsteroids[1].localPosition = new Vector3(Random.Range(-8f, 8f), Random.Range(-5f, 5f), 0f);
        startUpAsteroids[1].DOLocalMoveY(15f, Random.Range(5f, 10f)).SetEase(Ease.Linear);
        startUpAsteroids[1].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        startUpAsteroids[2].localPosition = new Vector3(Random.Range(-8f, 8f), Random.Range(-5f, 5f), 0f);
        startUpAsteroids[2].DOLocalMoveY(15f, Random.Range(5f, 10f)).SetEase(Ease.Linear);
        startUpAsteroids[2].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        startUpAsteroids[3].localPosition = new Vector3(Random.Range(-8f, 8f), Random.Range(-5f, 5f), 0f);
        startUpAsteroids[3].DOLocalMoveY(15f, Random.Range(5f, 10f)).SetEase(Ease.Linear);
        startUpAsteroids[3].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }

    void StartAsteroidsAnimation()
    {
        // Each looping asteroid starts below the view at y -15 with a random x inside the
        // horizontal range.
        asteroids[0].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        // Each 30-unit pass takes 10 to 20 seconds, which is 1.5 to 3 units per second, after a
        // random startup delay of 0 to 4 seconds that staggers the asteroids. OnStepComplete fires
        // at the end of every loop, and each delegate captures its own fixed index.
        asteroids[0].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(0); });
        asteroids[0].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[1].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[1].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(1); });
        asteroids[1].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[2].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[2].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(2); });
        asteroids[2].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[3].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[3].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(3); });
        asteroids[3].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[4].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[4].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(4); });
        asteroids[4].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[5].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[5].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(5); });
        asteroids[5].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        asteroids[6].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
        asteroids[6].DOLocalMoveY(15f, Random.Range(lowerMovingDuration, higherMovingDuration)).SetDelay(Random.Range(0f, 4f)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate { AsteroidMoveAnimationComplete(6); });
        asteroids[6].DORotate(Vector3.forward * 360f, Random.Range(lowerRotationDuration, higherRotationDuration), RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Only x changes here: the move tween animates local y alone and restarts from its start value
    /// of -15, so the asteroid reappears at the bottom at the new x.
    /// </summary>
    void AsteroidMoveAnimationComplete(int asteroidIndex)
    {
        asteroids[asteroidIndex].localPosition = new Vector3(Random.Range(lowerHorizontalRange, higherHorizontalRange), -15f, 0f);
    }
}
