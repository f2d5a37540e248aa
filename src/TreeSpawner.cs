/*
 * Scatters trees at random spawn points when the scene starts. Start collects the spawnPoint
 * children, draws a tree count in 0..count-1, then picks that many distinct child indices by
 * redrawing on repeats. Each chosen point gets a random prefab from trees, parented under that
 * point.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeSpawner : MonoBehaviour
{
    public Transform spawnPoint;
    bool hasMatched;
    int n;
    public List<GameObject> trees = new List<GameObject>();
    List<Transform> spawnPoints = new List<Transform>();
    List<int> randomNumbers = new List<int>();
    int noOfTrees;
    void Start()
    {
        for(int i = 0; i < spawnPoint.childCount; i++)
        {
            spawnPoints.Add(spawnPoint.GetChild(i));
        }
        // With 5 points, noOfTrees is 0..4; for 3, the picks might be 2, 0, 4. The count is always
        // below the point total, so the redraw loop always finds a free index.
        noOfTrees = GenerateRandomNumber();
        for (int j = 0; j < noOfTrees; j++)
        {
            if (randomNumbers != null)
            {
                do
                {
                    hasMatched = false;
                    n = GenerateRandomNumber();
                   
                    for (int k = 0; k < randomNumbers.Count; k++)
                    {
                       
                        if (n == randomNumbers[k])
                        {
                            hasMatched = true;
                            break;
                        }
                    }
                } while (hasMatched);
                randomNumbers.Add(n);
            }
            else
            {
                int value = GenerateRandomNumber();
                randomNumbers.Add(value);
            }
        }
        for (int l = 0; l < randomNumbers.Count; l++)
        {
            Instantiate(trees[Random.Range(0,trees.Count)], spawnPoints[randomNumbers[l]]);
           
        }
    }

    int GenerateRandomNumber()
    {
        // Returns 0 when there are no children, so noOfTrees is 0 and nothing spawns.
        return Random.Range(0, spawnPoints.Count);
    }
}
