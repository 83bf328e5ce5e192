/*
 * Unity component holding six challenge slots, reachable through a static Singleton reference.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class ChallengesScript : MonoBehaviour
{
    public DifferentChallenges[] AllDifferentChallenges;
    [NonSerialized]
    public static ChallengesScript Singleton;

    public virtual void Awake()
    {
        // The first instance to wake keeps the reference; later instances leave it unchanged.
        if (Singleton == null) Singleton = this;
    }

    public virtual void Main()
    {
    }

    public ChallengesScript()
    {
        AllDifferentChallenges = new DifferentChallenges[6];
    }
}
