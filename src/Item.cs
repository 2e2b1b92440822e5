/*
 * Handles an item the Player picks up and drops. Setup removes the Rigidbody, parents the item
 * under p.sway with its configured local pose and makes it p.curItem; DropReset unparents it,
 * restores its scale and adds a Rigidbody again. Name checks on both paths toggle colliders, and a
 * teddy can start a timed event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class Item : MonoBehaviour
{
    public Vector3 ChildSwayVector, ChildSwayScale = Vector3.one;
    public Quaternion ChildSwayRot;
    Vector3 defaultScale;
    Player p;
    AudioSource aud;
    bool canPlay = true;
    void Start()
    {
        defaultScale = transform.localScale;
        p = FindObjectOfType<Player>();
        aud = GetComponent<AudioSource>();
    }
    public void Setup()
    {
        if (p == null)
            p = FindObjectOfType<Player>();
        Destroy(GetComponent<Rigidbody>());
        transform.SetParent(p.sway);
        transform.localPosition = ChildSwayVector;
        transform.localRotation = ChildSwayRot;
        transform.localRotation = Quaternion.Euler(ChildSwayRot.x, ChildSwayRot.y, ChildSwayRot.z);
        // Vector3.one means keep the current scale.
        if (ChildSwayScale != Vector3.one)
            transform.localScale = ChildSwayScale;
        p.curItem = this;
        canPlay = true;
        DoItemChecks();
    }
    void DoItemChecks()
    {
        if (name == "teddy")
        {
            if (Fnafable.fnafabke)
                StartCoroutine(TedStuff());
            FindObjectOfType<UI>().Modd();
        }
        if (name == "Melon")
            GetComponent<CapsuleCollider>().enabled = false;
        else
        {
            BoxCollider bo = GetComponent<BoxCollider>();
            // Door planks get their box collider turned off while held; other items keep its
            // state.
            bo.enabled = bo.enabled && name != "doorPlank" && name != "doorPlank1" && name != "doorPlank2";
        }
    }
    public void DropReset()
    {
        transform.SetParent(null);
        transform.localScale = defaultScale;
        if (gameObject.GetComponent<Rigidbody>() == null)
            gameObject.AddComponent<Rigidbody>();
        // The downward push uses the item's own up axis, so a tilted item is pushed along its
        // tilt.
        GetComponent<Rigidbody>().AddForce( -transform.up * 120);
        DoItemDropChecks();
    }
    void DoItemDropChecks()
    {
        if (name == "Melon")
            GetComponent<CapsuleCollider>().enabled = true;
        else
        {
            BoxCollider bo = GetComponent<BoxCollider>();
            // Door planks get their collider forced back on; other items keep the state they had.
            bo.enabled = bo.enabled || name == "doorPlank" || name == "doorPlank1" || name == "doorPlank2";
        }
    }
    void OnCollisionEnter(Collision c)
    {
        // canPlay is only reset in Setup, so the sound plays on the first floor contact after each
        // pick-up.
        if (c.transform.CompareTag("Floor") && canPlay)
        {
            aud.Play();
            canPlay = false;
        }
    }
    IEnumerator TedStuff()
    {
        // Drop runs one second after this, alongside the untagging, and StartFEvent is sent one
        // second later.
        FindObjectOfType<UI>().Invoke("Drop", 1f);
        yield return new WaitForSeconds(1f);
        tag = "Untagged";
        yield return new WaitForSeconds(1f);
        FindObjectOfType<One>().SendMessage("StartFEvent");
    }
}
