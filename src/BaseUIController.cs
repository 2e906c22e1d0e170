using UnityEngine;

public class BaseUIController : MonoBehaviour
{
    /// <summary>
    /// Activates go, then plays from the start every tween on go or below it whose tweenGroup is group.
    /// </summary>
    public void PlayTweenGroup(GameObject go, int group)
    {
        go.SetActive(true);
        foreach (UITweener tweener in go.GetComponentsInChildren<UITweener>(true))
        {
            if (tweener.tweenGroup == group)
            {
                tweener.Play();
            }
        }
    }
}
