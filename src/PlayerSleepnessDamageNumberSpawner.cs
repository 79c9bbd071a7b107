/*
 * Spawns a number under this object each time the player's sleepiness value drops, showing the
 * size of the drop at the player's screen position.
 */
using UnityEngine;

public class PlayerSleepnessDamageNumberSpawner : MonoBehaviour
{
    public GameObject damageNumberPrefab;

    private void Start()
    {
        Player.Instance.Sleeper.sleepness.ValueChanged += HandlePlayerSleepnessValueChanged;
    }

    private void HandlePlayerSleepnessValueChanged(IntBehaviour source, int amount)
    {
        // Only decreases spawn a number, so an amount of -7 shows as 7.
        if (amount < 0)
        {
            GameObject damageNumberGameObject = Instantiate(damageNumberPrefab, transform);
            // Pins the number to the player's walker as projected through the main camera.
            damageNumberGameObject.GetComponent<MapPositionToRectTransform>().waypoint = Player.Instance.Walker.transform;
            damageNumberGameObject.GetComponent<MapPositionToRectTransform>().sourceCamera = UnityEngine.Camera.main;
            damageNumberGameObject.GetComponentInChildren<TextDisplayer>().Text = (-amount).ToString();
            damageNumberGameObject.SetActive(true);
        }
    }
}
