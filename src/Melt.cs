/*
 * Dissolves the character's skinned meshes and brings them back, driven by public static flags
 * that any code can set. With UseEffect, _MeltThreshold on every material rises until 1, the
 * MeshRender child is hidden and music stops. With RecoverEffect it falls to 0 and the breathing
 * clip starts. Start clears all four flags, and IsDisappear and IsAppear make each ending run only
 * once until then.
 */
using UnityEngine;

public class Melt : MonoBehaviour
{
    [Range(0.01f,1)]
    public float meltSpeed=0.3f;
    
    private float meltThreshold = 0.3f;

    public static bool UseEffect;
    public static bool IsDisappear;
    
    public static bool RecoverEffect;
    public static bool IsAppear;

    private Material[] Materials;
    private int MaterialCount;


    private void Start()
    {
        UseEffect = false;
        RecoverEffect = false;
        IsDisappear = false;
        IsAppear = false;
        
        MaterialCount = 0;
        
        // The array grows by one for each material of the skinned meshes.
        Materials=new Material[0];
        foreach (var mesh in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            foreach (var material in mesh.materials)
            {
                System.Array.Resize(ref Materials, MaterialCount + 1);
                Materials[MaterialCount] = material;
                MaterialCount += 1;
            }
        }

        for (int i = 0; i < MaterialCount; ++i)
        {
            Materials[i].SetFloat("_MeltThreshold",0);
        }
    }


    private void UseMeltEffect()
    {
        if (UseEffect)
        {
            meltThreshold += Time.deltaTime * meltSpeed;
            
            for (int i = 0; i < MaterialCount; ++i)
            {
                Materials[i].SetFloat("_MeltThreshold", meltThreshold);
            }

            // At the default speed 0.3, melting from the starting 0.3 to 1 takes about 2.3 s; the
            // threshold is then pinned at 1, so recovery counts down from there in about 3.3 s.
            if (meltThreshold >= 1&&!IsDisappear)
            {
                meltThreshold = 1;
                gameObject.transform.Find("MeshRender").gameObject.SetActive(false);
                MonoInstanceBase<AudioManager>.GetInstance().StopMusic();
                Debug.Log("主角消失,停止音乐");
                IsDisappear = true;
                
                UseEffect = false;
            }
        }
    }

    private void RecoverMeltEffect()
    {
        if (RecoverEffect)
        {
            // Shown every frame so the reappearing mesh is visible while the threshold falls.
            gameObject.transform.Find("MeshRender").gameObject.SetActive(true);
            meltThreshold  -= Time.deltaTime * meltSpeed;
       
            for (int i = 0; i < MaterialCount; ++i)
            {
                Materials[i].SetFloat("_MeltThreshold", meltThreshold);
            }

            if (meltThreshold <= 0&&!IsAppear)
            {
                // Reset to 0.3 rather than 0, so a later melt starts from the same value as the
                // first.
                meltThreshold = 0.3f;
                gameObject.transform.Find("MeshRender").gameObject.SetActive(true);
                MonoInstanceBase<AudioManager>.GetInstance().PlayMusic("Audios/Breathe");
                Debug.Log("播放心跳声");
                
                IsAppear = true;
                
                RecoverEffect = false;
            }
        }
    }

    private void Update()
    { 
        UseMeltEffect();
        RecoverMeltEffect();
    }
}
