/*
 * Moves the camera tracker at constant speed from start to end, halting it when the player dies or
 * reaches the finish.
 */
using UnityEngine;
using DG.Tweening;

public class CameraScrolling : MonoBehaviour
{
    [Header("Transforms")]
    [SerializeField] private Transform start;
    [SerializeField] private Transform end;
    [SerializeField] private Transform cameraTracker;

    [Header("Level Values")]
    [SerializeField] private float timeForLevel = 50f;
    // Start is called before the first frame update
    void Start()
    {
        HazardTriggerCheck.OnPlayerDeath += StopCameraMovement;
        FinishTrigger.OnFinishReached += StopCameraMovement;

        cameraTracker.position = start.position;
        // Linear ease keeps the speed constant: 100 units over 50 seconds moves 2 units per
        // second.
        cameraTracker.DOMove(end.position, timeForLevel).SetEase(Ease.Linear);
    }

    private void StopCameraMovement()
    {
        DOTween.Kill(cameraTracker);
    }

    private void OnDestroy()
    {
        // Static events outlive this object, so its handlers are removed on destroy.
        HazardTriggerCheck.OnPlayerDeath -= StopCameraMovement;
        FinishTrigger.OnFinishReached -= StopCameraMovement;
    }
}
