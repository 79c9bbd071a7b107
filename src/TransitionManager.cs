/*
 * Fades the required CanvasGroup's alpha to 1 or 0 over duration seconds, or at once; with
 * autoActivate the object is switched on before a fade in and off after a fade out.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class TransitionManager : MonoBehaviour
{
    public float duration = 1;
    public bool autoActivate;

    public void TransitionIn(bool immediately = false) => Transition(1, immediately);

    public void TransitionOut(bool immediately = false) => Transition(0, immediately);

    /// <summary>
    /// Fades in on whichever behaviour runs it.
    /// </summary>
    public IEnumerator TransitionInCoroutine()
    {
        Prepare(1);
        // Prepare runs as soon as this method is called; the fade steps only once the returned
        // enumerator is run.
        return Fade(1);
    }

    void Transition(float target, bool immediately)
    {
        Prepare(target);
        if (immediately)
        {
            Finish(target);
        }
        else
        {
            StartCoroutine(Fade(target));
        }
    }

    void Prepare(float target)
    {
        StopAllCoroutines();
        if (autoActivate && target > 0)
        {
            gameObject.SetActive(true);
        }
    }

    void Finish(float target)
    {
        GetComponent<CanvasGroup>().alpha = target;
        if (autoActivate && target == 0)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator Fade(float target)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        float start = group.alpha;
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            // E.g. from alpha 0.4 to 1 over 1 s gives 0.7 at 0.5 s; Finish then sets the exact
            // target.
            group.alpha = Mathf.Lerp(start, target, t / duration);
            yield return null;
        }
        Finish(target);
    }
}
