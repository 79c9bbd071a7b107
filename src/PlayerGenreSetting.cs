/*
 * Setting MyGenre stores it and raises onSetToMan or onSetToWoman, even when the value is
 * unchanged; the serialized field alone raises nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerGenreSetting : MonoBehaviour
{
    public enum PlayerGenreType
    {
        man,
        woman
    }

    public UnityEvent onSetToMan;
    public UnityEvent onSetToWoman;

    public PlayerGenreType MyGenre
    {
        get => myGenre;
        set
        {
            myGenre = value;
            if (value == PlayerGenreType.man)
            {
                onSetToMan.Invoke();
            }
            else
            {
                onSetToWoman.Invoke();
            }
        }
    }

    [SerializeField]
    PlayerGenreType myGenre;
}
