/*
 * Declares the serializable souvenir with a title and a text.
 */
using System;
using UnityEngine;

public class PlayerSouvenirs : MonoBehaviour
{
    [Serializable]
    public class Souvenir
    {
        public string title;
        public string text;
    }
}
