/*
 * Applies a chosen set of shared materials to every non-particle renderer under the animal and
 * shows only the extra object that belongs to that set. Awake collects the renderers, sets
 * totalObjects from the number of customizables and gathers every extra object, so the base
 * class's Set can switch variants by index. ClearAdiitionals destroys those extras and starts a
 * new empty list.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class CustomizeMaterialAbility : CustomizeAbillity
{
    [System.Serializable]
    public class FlyCustomizables
    {
        public Material[] materials;
        public GameObject additional;

        public bool HasAdditionalComponents
        {
            get
            {
                if (additional == null)
                    return false;

                return true;
            }
        }
    }

    public FlyCustomizables[] customizables;

    public List<GameObject> additionals;

    Renderer[] renderers;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        // Renderers that carry a ParticleSystem are skipped, and inactive children are included so
        // hidden parts get the materials too.
        renderers = animal.GetComponentsInChildren<Renderer>(true).Where(o => !o.GetComponent<ParticleSystem>()).ToArray();

        totalObjects = customizables.Length;

        additionals = new List<GameObject>();
        foreach (FlyCustomizables custom in customizables)
        {
            if (custom.HasAdditionalComponents)
                additionals.Add(custom.additional);
        }
    }

    protected override void Set()
    {
        // Set can be reached before Awake has run, so the renderer lookup is done on demand here.
        if (renderers == null)
            AbilityAwake();

        foreach (var rend in renderers)
        {
            rend.sharedMaterials = customizables[selected].materials;

            if (additionals.Count != 0)
            {
                // Every extra is hidden first, so switching variants never leaves a previous
                // variant's extra visible.
                foreach (GameObject additionalItem in additionals)
                    additionalItem.SetActive(false);

                if (customizables[selected].HasAdditionalComponents)
                {
                    customizables[selected].additional.SetActive(true);
                }
            }
        }
    }

    public void ClearAdiitionals()
    {
        foreach (var item in additionals)
            Destroy(item);

        foreach (var custom in customizables)
        {
            if (custom.HasAdditionalComponents)
                Destroy(custom.additional);
        }

        additionals = new List<GameObject>();
    }
}
