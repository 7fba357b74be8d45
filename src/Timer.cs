using DG.Tweening;
using System;

public class Timer
{
  /// <summary>
  /// Runs the action once after the given seconds using a DOTween sequence, so it follows DOTween's
  /// time settings.
  /// </summary>
  public static void SetTimer(float time, Action action)
    {
        DOTween.Sequence().PrependInterval(time).AppendCallback(() => action.Invoke());
    }
}
