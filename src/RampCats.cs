/*
 * Serializable record naming a group with two-slot arrays of ramp GameObjects and Texture2D
 * pictures.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class RampCats
{
    public string RampCatName;
    public GameObject[] RampsInCat;
    public Texture2D[] PicsInCat;

    public RampCats()
    {
        RampsInCat = new GameObject[2];
        PicsInCat = new Texture2D[2];
    }
}
