/*
 * A speed power-up: when an object tagged dude enters its trigger, it sends AddForce to the dude
 * object found in Start and then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class speedPowerup_singlerun : MonoBehaviour
{
    public GameObject skierObj;
    public skyer_Android_CrossiPhone_singleRun mainscript;

    public void Start()
    {
        skierObj = GameObject.FindWithTag("dude");
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("dude"))
        {
            skierObj.collider.SendMessage("AddForce");
            Destroy(gameObject);
        }
    }

    public void Update()
    {
    }
}
