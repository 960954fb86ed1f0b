/*
 * Recolors a menu preview of a driver's hair. It spawns a hair prefab on a chosen head and gives
 * each hair renderer a color read from PlayerPrefs or from a built-in palette. It can also preview
 * live or preset colors and save the shown colors back. InitHairColors must run first, since it
 * creates listRendHair, the palettes and listInitialSortingOrders that the other methods index.
 * ScaleToBig enlarges the renderers and sets scaledToBig, after which Update calls ScaleToNormal
 * every frame to shrink them back and then restore their sorting orders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BikerHairColorMenuScript : MonoBehaviour
{
    public int maxVariationsHair;

    public int maxRendHair;

    /// <summary>
    /// Count of renderers that the color loops touch; only UpdateListDftColorValuesHair sets it,
    /// and only for hair index 0.
    /// </summary>
    public int nroEnabledRendHair;

    public List<SpriteRenderer> listRendHair;

    /// <summary>
    /// One float[3] RGB triple per hair part, index-aligned with listRendHair; this is the fallback
    /// palette used when no saved color exists.
    /// </summary>
    public List<float[]> listDftColorValueArraysHair;

    public List<float[]> listEx1ColorValueArraysHair;

    /// <summary>
    /// Colors last loaded from PlayerPrefs, one triple per enabled part.
    /// </summary>
    public List<float[]> listCurrentColorValueArraysHair;

    public List<int> listSortingOrdersForRendHair;

    /// <summary>
    /// Sorting orders captured in InitHairColors before any scaling; ScaleToNormal uses them to
    /// undo the order of 100 set by ScaleToBig.
    /// </summary>
    public List<int> listInitialSortingOrders;

    /// <summary>
    /// Last color applied by ChangeColor; the starting value of -1 makes the first call apply
    /// unless all three components are -1.
    /// </summary>
    private float prevCompValueRed = -1f;

    private float prevCompValueGreen = -1f;

    private float prevCompValueBlue = -1f;

    public float scale;

    public float speed;

    public bool scaledToBig;

    /// <summary>
    /// Sets an enlarged scale of 1.5 and a shrink step of 0.1 per frame, so ScaleToNormal brings
    /// 1.5 back to 1.0 in about five frames.
    /// </summary>
    public virtual void Awake()
    {
        maxRendHair = 3;
        maxVariationsHair = 1;
        scale = 1.5f;
        speed = 0.1f;
    }

    public virtual void Start()
    {
    }

    public virtual void InitHairColors(GameObject _goHead, int _chosenHeadInd, int _chosenBodyInd, int _chosenHairInd)
    {
        // Hair is only built for body index 4; for any other body, every list stays unset.
        if (_chosenBodyInd != 4)
            return;
        // The prefab is loaded from Resources by name and placed relative to the head for the
        // chosen head index. It then hands over its renderers.
        GameObject goHair = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PrefabDriverHairMenu", typeof(GameObject)));
        ((HairDriverMenuScript)goHair.GetComponent(typeof(HairDriverMenuScript))).SetPosition(_goHead, _chosenHeadInd);
        listRendHair = ((HairDriverMenuScript)goHair.GetComponent(typeof(HairDriverMenuScript))).GetRends();
        listCurrentColorValueArraysHair = new List<float[]>();
        // The palettes must be built before the loop, both for the fallback colors and for
        // nroEnabledRendHair.
        UpdateListDftColorValuesHair(_chosenHairInd);
        // Each key joins hair index, part index and channel; for example, hair 0, part 1, red
        // gives "HairInd0HairPartInd1ColorComp:r". A missing key yields the default palette value.
        for (int i = 0; i < nroEnabledRendHair; ++i)
        {
            listCurrentColorValueArraysHair.Add(new float[3]
            {
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "r", listDftColorValueArraysHair[i][0]),
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "g", listDftColorValueArraysHair[i][1]),
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "b", listDftColorValueArraysHair[i][2])
            });
        }
        for (int i = 0; i < nroEnabledRendHair; ++i)
            listRendHair[i].color = new Color(listCurrentColorValueArraysHair[i][0], listCurrentColorValueArraysHair[i][1], listCurrentColorValueArraysHair[i][2], 1f);
        // Reads exactly three renderers, so the prefab must supply at least three; these orders
        // are the baseline that ScaleToNormal restores.
        listInitialSortingOrders = new List<int>();
        listInitialSortingOrders.Add(listRendHair[0].sortingOrder);
        listInitialSortingOrders.Add(listRendHair[1].sortingOrder);
        listInitialSortingOrders.Add(listRendHair[2].sortingOrder);
    }

    public virtual void UpdateListDftColorValuesHair(int _chosenHairInd)
    {
        // Both lists are rebuilt on each call. Only hair index 0 fills them, with three identical
        // parts per palette; for other indices they stay empty and nroEnabledRendHair keeps its
        // previous value.
        listDftColorValueArraysHair = new List<float[]>();
        listEx1ColorValueArraysHair = new List<float[]>();
        if (_chosenHairInd == 0)
        {
            nroEnabledRendHair = 3;
            listDftColorValueArraysHair.Add(new float[3]
    {
      0.14f,
      0.478f,
      0.717f
    });
            listDftColorValueArraysHair.Add(new float[3]
    {
      0.14f,
      0.478f,
      0.717f
    });
            listDftColorValueArraysHair.Add(new float[3]
    {
      0.14f,
      0.478f,
      0.717f
    });
            listEx1ColorValueArraysHair.Add(new float[3]
    {
      0.95f,
      0.5f,
      0.0f
    });
            listEx1ColorValueArraysHair.Add(new float[3]
    {
      0.95f,
      0.5f,
      0.0f
    });
            listEx1ColorValueArraysHair.Add(new float[3]
    {
      0.95f,
      0.5f,
      0.0f
    });
        }
    }

    /// <summary>
    /// Same load as InitHairColors, but it reuses the existing renderers instead of spawning a
    /// prefab, so InitHairColors must have run; the sorting baselines stay as captured.
    /// </summary>
    public virtual void UpdateHairColors(int _chosenHairInd)
    {
        listCurrentColorValueArraysHair = new List<float[]>();
        UpdateListDftColorValuesHair(_chosenHairInd);
        for (int i = 0; i < nroEnabledRendHair; ++i)
        {
            listCurrentColorValueArraysHair.Add(new float[3]
            {
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "r", listDftColorValueArraysHair[i][0]),
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "g", listDftColorValueArraysHair[i][1]),
                PlayerPrefs.GetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "b", listDftColorValueArraysHair[i][2])
            });
        }
        for (int i = 0; i < nroEnabledRendHair; ++i)
            listRendHair[i].color = new Color(listCurrentColorValueArraysHair[i][0], listCurrentColorValueArraysHair[i][1], listCurrentColorValueArraysHair[i][2], 1f);
    }

    /// <summary>
    /// Clears the sprite on every hair renderer; colors, scale and sorting orders are left as they
    /// are.
    /// </summary>
    public virtual void NullifyAllHairRends()
    {
        foreach (SpriteRenderer spriteRenderer in listRendHair)
        {
            spriteRenderer.sprite = null;
        }
    }

    public virtual void ChangeColor(float compValueRed, float compValueGreen, float compValueBlue)
    {
        // Applies one color to every renderer in listRendHair, not only the enabled count;
        // repeated calls with the same three values skip the renderer writes.
        if (prevCompValueRed != compValueRed || prevCompValueGreen != compValueGreen || prevCompValueBlue != compValueBlue)
        {
            prevCompValueRed = compValueRed;
            prevCompValueGreen = compValueGreen;
            prevCompValueBlue = compValueBlue;
            Color color = new Color(compValueRed, compValueGreen, compValueBlue, 1f);
            foreach (SpriteRenderer spriteRenderer in listRendHair)
            {
                spriteRenderer.color = color;
            }
        }
    }

    /// <summary>
    /// Previews the built-in palette without writing PlayerPrefs; UpdatePlayerPrefsHair must be
    /// called to keep it.
    /// </summary>
    public virtual void SetColorsToDft()
    {
        for (int index = 0; index < nroEnabledRendHair; ++index)
            listRendHair[index].color = new Color(listDftColorValueArraysHair[index][0], listDftColorValueArraysHair[index][1], listDftColorValueArraysHair[index][2], 1f);
    }

    public virtual void SetColorsToEx1()
    {
        for (int index = 0; index < nroEnabledRendHair; ++index)
            listRendHair[index].color = new Color(listEx1ColorValueArraysHair[index][0], listEx1ColorValueArraysHair[index][1], listEx1ColorValueArraysHair[index][2], 1f);
    }

    /// <summary>
    /// Saves whatever the renderers show under the same keys the load loops read, whether the
    /// colors were loaded, preset or set by ChangeColor. It also records the hair index as
    /// ChosenHair.
    /// </summary>
    public virtual void UpdatePlayerPrefsHair(int _chosenHairInd)
    {
        for (int i = 0; i < nroEnabledRendHair; ++i)
        {
            PlayerPrefs.SetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "r", listRendHair[i].color.r);
            PlayerPrefs.SetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "g", listRendHair[i].color.g);
            PlayerPrefs.SetFloat("HairInd" + _chosenHairInd + "HairPartInd" + i + "ColorComp:" + "b", listRendHair[i].color.b);
        }
        PlayerPrefs.SetInt("ChosenHair", _chosenHairInd);
    }

    /// <summary>
    /// Sets x and y of each renderer to scale (1.5 after Awake) and leaves z alone, and lifts the
    /// sorting order to 100; scaledToBig then hands the return trip to Update.
    /// </summary>
    public virtual void ScaleToBig()
    {
        scaledToBig = true;
        foreach (SpriteRenderer spriteRenderer in listRendHair)
        {
            spriteRenderer.sortingOrder = 100;
            Vector3 localScale = spriteRenderer.transform.localScale;
            localScale.x = scale;
            spriteRenderer.transform.localScale = localScale;
            localScale = spriteRenderer.transform.localScale;
            localScale.y = scale;
            spriteRenderer.transform.localScale = localScale;
        }
    }

    public virtual void ScaleToNormal()
    {
        // Only renderer 0's x decides the phase. All three renderers shrink together by speed per
        // call, clamped to [1, scale]: for example, 1.5 goes 1.4, 1.3 and onward until it lands on
        // 1, where the clamp absorbs any float overshoot below 1.
        if (listRendHair[0].transform.localScale.x > 1.0)
        {
            float newX = Mathf.Clamp(listRendHair[0].transform.localScale.x - speed, 1f, scale);
            Vector3 localScale = listRendHair[0].transform.localScale;
            localScale.x = newX;
            listRendHair[0].transform.localScale = localScale;
            float newY = Mathf.Clamp(listRendHair[0].transform.localScale.y - speed, 1f, scale);
            localScale = listRendHair[0].transform.localScale;
            localScale.y = newY;
            listRendHair[0].transform.localScale = localScale;
            newX = Mathf.Clamp(listRendHair[1].transform.localScale.x - speed, 1f, scale);
            localScale = listRendHair[1].transform.localScale;
            localScale.x = newX;
            listRendHair[1].transform.localScale = localScale;
            newY = Mathf.Clamp(listRendHair[1].transform.localScale.y - speed, 1f, scale);
            localScale = listRendHair[1].transform.localScale;
            localScale.y = newY;
            listRendHair[1].transform.localScale = localScale;
            newX = Mathf.Clamp(listRendHair[2].transform.localScale.x - speed, 1f, scale);
            localScale = listRendHair[2].transform.localScale;
            localScale.x = newX;
            listRendHair[2].transform.localScale = localScale;
            newY = Mathf.Clamp(listRendHair[2].transform.localScale.y - speed, 1f, scale);
            localScale = listRendHair[2].transform.localScale;
            localScale.y = newY;
            listRendHair[2].transform.localScale = localScale;
        }
        else
        {
            // Once the scale has reached 1, sorting orders are restored and scaledToBig cleared,
            // which stops Update from calling again. The method returns without changes if
            // renderer 0 already has its baseline order.
            if (listRendHair[0].sortingOrder == listInitialSortingOrders[0])
                return;
            int index = 0;
            foreach (SpriteRenderer spriteRenderer in listRendHair)
            {
                spriteRenderer.sortingOrder = listInitialSortingOrders[index];
                ++index;
            }
            scaledToBig = false;
        }
    }

    public virtual void Update()
    {
        // Drives the shrink animation one step per frame, only while scaledToBig is set.
        if (!scaledToBig)
            return;
        ScaleToNormal();
    }

    public virtual void Main()
    {
    }

    public BikerHairColorMenuScript()
    {
    }
}
