/*
 * Makes meshes appear by running a dissolve in reverse. Start sets _MeltThreshold to 1 on each
 * MeshRenderer's material, then every Update lowers it by meltSpeed per second until it rests at
 * 0, about 3.3 s at 0.3.
 */
using UnityEngine;

public class ShapeShiftObjMelt : MonoBehaviour
{
    [Range(0.01f,1)]
    public float meltSpeed=0.3f;
    
    private float meltThreshold = 1f;
    

    private Material[] Materials;
    private int MaterialCount;


    private void Start()
    {
        MaterialCount = 0;

        // One slot per MeshRenderer on this object and its children.
        Materials = new Material[gameObject.GetComponentsInChildren<MeshRenderer>().Length];
        foreach (var mesh in gameObject.GetComponentsInChildren<MeshRenderer>())
        {
            // Renderer.material gives each renderer its own material instance, so other objects
            // sharing the asset are unaffected.
            Materials[MaterialCount] = mesh.material;
            MaterialCount += 1;
        }

        for (int i = 0; i < MaterialCount; ++i)
        {
            Materials[i].SetFloat("_MeltThreshold", 1f);
        }
    }


    private void UseMeltEffect()
    {
        meltThreshold -= Time.deltaTime * meltSpeed;
            
        for (int i = 0; i < MaterialCount; ++i)
        {
            Materials[i].SetFloat("_MeltThreshold", meltThreshold);
        }

        if (meltThreshold<=0)
        {
            meltThreshold = 0f;
        }
    }

    private void Update()
    { 
        UseMeltEffect();
    }
}
