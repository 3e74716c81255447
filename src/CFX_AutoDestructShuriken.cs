/*
 * Polls the attached particle system every half second after each enable and, once it and its
 * child systems have no live particles, deactivates or destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        while (particle != null)
        {
            yield return new WaitForSeconds(0.5f);
            if (!particle.IsAlive(true))
            {
                // Deactivating leaves the object in place, and a later OnEnable starts this check
                // again.
                if (OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                    yield break;
                }
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
