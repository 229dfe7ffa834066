/*
 * Spawns one-off particle effects in two ways. UI effects are instantiated from prefabs under
 * Resources at uipPath. Other effects use assets that CRDownLoadManager provides as WWWElement
 * downloads. Downloaded elements are cached by name in a static dictionary; on a cache miss, a
 * coroutine waits for the download and then calls PlayOnceParticle again, which now finds the
 * entry. Each effect is placed either at a world position or under a parent transform with zero
 * local offset and rotation and unit scale.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;
using System.Collections.Generic;

public class CRParticleManager : MonoBehaviour {

    public static CRParticleManager instance;
    private static Dictionary<string, GameObject> mUIParticles = new Dictionary<string, GameObject>();
    private static Dictionary<string, WWWElement>    mParticles    = new Dictionary<string, WWWElement>();
    /// <summary>
    /// The prefix is joined directly to the effect name, so it keeps its trailing slash; "Spark"
    /// loads "Prefab/pui/Spark".
    /// </summary>
    public string uipPath = "Prefab/pui/";
    // Use this for initialization
    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
    }
    public static WWWElement GetParticleWWWElement(string name)
    {
        return CRDownLoadManager.GetWWWAsset(name,DownLoadType.DT_Particle);
    }
    public GameObject getUIParticle(string name)
    {
        // Loads the prefab and returns a new copy on each call; the as cast yields null if the
        // copy is not a GameObject.
        return Instantiate(Resources.Load(uipPath+name)) as GameObject;
    }
    public void PlayOncePUI(string name, Vector3 pos)
    {
        GameObject particle = getUIParticle(name);
        particle.transform.position = pos;
        print(particle.name);
    }

    public void PlayOncePUI(string name,Transform t)
    {
        Debuger.Log("Local Partical");
        GameObject particle = getUIParticle(name);
        // Setting parent keeps the world position, so the local values are reset afterwards to put
        // the effect at the parent's origin.
        particle.transform.parent = t;
        particle.transform.localPosition = Vector3.zero;
        particle.transform.localEulerAngles = Vector3.zero;
        particle.transform.localScale = new Vector3(1,1,1);
        // Only the parented overloads set the layer; the position overloads leave the prefab's own
        // layer.
        particle.layer = 20;
    }

    public void PlayOnceParticle(string name, Vector3 pos)
    {
        if (mParticles.ContainsKey(name))
        {
            GameObject particle = Instantiate(mParticles[name].GetAsset()) as GameObject;
            particle.transform.position = pos;
            print(particle.name);
        }
        else
        {
            // On a cache miss the effect plays once the download finishes, not on this frame.
            StartCoroutine(loadParticleOnce(name, pos));
        }
    }

    public void PlayOnceParticle(string name, Transform t)
    {
        if (mParticles.ContainsKey(name))
        {
            GameObject particle = Instantiate(mParticles[name].GetAsset()) as GameObject;
            particle.transform.parent = t;
            particle.transform.localPosition = Vector3.zero;
            particle.transform.localEulerAngles = Vector3.zero;
            particle.transform.localScale = new Vector3(1, 1, 1);
            particle.layer = 20;
        }
        else
        {
           StartCoroutine(loadParticleOnce(name, t));
        }
    }

    IEnumerator loadParticleOnce(string name,Transform t)
    {
        WWWElement particle=GetParticleWWWElement(name);
        // Polls once per frame until IsLoaded is true.
        while (!particle.IsLoaded)
        {
            yield return 0;
        }
        // If the same uncached name is requested twice before loading ends, the second assignment
        // overwrites the entry for that key.
        mParticles[name] = particle;
        // Calls back into PlayOnceParticle, which now takes the cached branch.
        PlayOnceParticle(name, t);
    }

    IEnumerator loadParticleOnce(string name, Vector3 pos)
    {
        WWWElement particle = GetParticleWWWElement(name);
        while (!particle.IsLoaded)
        {
            yield return 0;
        }
        mParticles[name] = particle;
        PlayOnceParticle(name, pos);
    }


}
