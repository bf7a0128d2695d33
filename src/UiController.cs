using UnityEngine;
using UnityEngine.UI;

public class UiController : MonoBehaviour
{
    Slider health;
    Slider energy;
    GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        // Each bar needs a tagged object with a Slider, or Start throws.
        health = GameObject.FindWithTag("HealthBar").GetComponent<Slider>();
        energy = GameObject.FindWithTag("EnergyBar").GetComponent<Slider>();
        Player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up again every frame, so a replaced player object is still read.
        Player = GameObject.FindWithTag("Player");
        health.value = Player.GetComponent<Health>().currentHealth;
        energy.value = Player.GetComponent<Player>().currentCharge;
    }
}
