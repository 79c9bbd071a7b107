/*
 * Raises its event at once, then waits duration seconds, so a caller yielding on the coroutine
 * resumes after that delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class CoroutineCommandBehavior : MonoBehaviour
{
    public UnityEvent onExecute;
    public float duration;

    public IEnumerator ExecuteCoroutine()
    {
        onExecute.Invoke();
        yield return new WaitForSeconds(duration);
    }
}
