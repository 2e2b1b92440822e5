/*
 * Places each child of items whose name lacks Non under a random Spot-tagged object that has no
 * children, at its local origin.
 */
using System.Collections.Generic;
using UnityEngine;
public class ItemSpawner : MonoBehaviour
{
    List<Transform> Spots = new List<Transform>();
    List<Transform> Objects = new List<Transform>();
    public Transform items;
    int itemAmt;
    void Start()
    {
        Config();
    }
    void Config()
    {
        int rand = 0;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Spot"))
        {
            Spots.Add(g.transform);
        }
        // Children are collected before any reparenting, since moving them would change this
        // loop's child list.
        foreach (Transform t in items)
        {
            if (!t.name.Contains("Non"))
                Objects.Add(t);
        }
        itemAmt = Objects.Count;
        for(int i = 0; i < itemAmt; i++)
        {
            rand = Random.Range(0,Spots.Count);
            // Needs at least as many empty spots as items, or this retry loop cannot end.
            while(Spots[rand].childCount > 0)
            {
                rand = Random.Range(0,Spots.Count);
            }
            GameObject g = Objects[i].gameObject;
            g.transform.SetParent(Spots[rand]);
            g.transform.localPosition = Vector3.zero;
        }
    }
}
