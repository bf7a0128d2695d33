/*
 * Spawns a random prefab from the array matching the box's rarity, at the box's position and
 * rotation, then destroys the box; Scan calls Open when its pulse touches a RewardBox-tagged
 * object.
 */
using UnityEngine;

public class RewardBox : MonoBehaviour
{
    public enum Rarity { Common = 0, Rare, Legendary }

    public Rarity boxRarity;

    public GameObject[] commonRewards;
    public GameObject[] rareRewards;
    public GameObject[] legendaryRewards;

    public void Open()
    {
        Debug.Log("Reward opened!");
        Instantiate(GetReward(), this.transform.position, this.transform.rotation);
        Destroy(gameObject);
    }

    public GameObject GetReward()
    {
        // This is read before the switch, so commonRewards needs at least one entry whatever the
        // rarity.
        GameObject itemReward = commonRewards[0];
        switch (boxRarity)
        {
            case Rarity.Common:
                {
                    // Integer Random.Range excludes its maximum, so with 3 entries the index is 0,
                    // 1 or 2.
                    itemReward = commonRewards[Random.Range(0, commonRewards.Length)];
                    break;
                }
            case Rarity.Rare:
                {
                    itemReward = rareRewards[Random.Range(0, rareRewards.Length)];
                    break;
                }
            case Rarity.Legendary:
                {
                    itemReward = legendaryRewards[Random.Range(0, legendaryRewards.Length)];
                    break;
                }
        }

        return itemReward;
    }
}
