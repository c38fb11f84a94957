/*
 * Animates a pulsing, glowing object and fades it with the player's distance. Each Update cycles
 * the glow range of the first material and the rim strength of the second, snaps the scale on a
 * short beat, and sets the first material's alpha and the music volume. Those last two come from
 * the distance between the enemy and main character positions given by BattleFacade.
 */
using UnityEngine;

public class HeartLight : MonoBehaviour
{
    private float lightMinDis;
    private float lightMaxDis_Y = 2f;
    private float lightMaxDis_XZ = 10f;

    private Material[] Materials;
    private int MaterialCount;

    private float RimStrength;
    private float lightSpeed;

    private float GlowStrength;
    private float GlowlightSpeed;

    private float ScaleTimer;
    private float ScaleSpeed;
    private float StartScale;
    private float StartScaleZ;
    private float MaxScale;

    private void Start()
    {
        MaterialCount = 0;

        lightSpeed = 10f;
        RimStrength = 0f;

        GlowStrength = 0f;
        GlowlightSpeed = 1f;

        ScaleTimer = 0;
        ScaleSpeed = 5f;
        StartScale = gameObject.transform.localScale.x;
        StartScaleZ = gameObject.transform.localScale.z;
        MaxScale = 0.2f;

        // Two slots, filled with materials 0 and 1 of each MeshRenderer found, so the hierarchy
        // must hold one renderer with at least two materials; a second renderer would throw
        // IndexOutOfRangeException.
        Materials = new Material[2];
        foreach (var mesh in gameObject.GetComponentsInChildren<MeshRenderer>())
        {
            Materials[MaterialCount] = mesh.materials[0];
            MaterialCount += 1;
            Materials[MaterialCount] = mesh.materials[1];
            MaterialCount += 1;
        }

        Materials[0].SetFloat("_GlowRange", 0.1f);
        Materials[1].SetFloat("_RimStrength", 0);

        
    }

    private void UseLightEffect()
    {
        RimStrength += Time.deltaTime * lightSpeed;
        GlowStrength += Time.deltaTime * GlowlightSpeed;
        
        for (int i = 0; i < MaterialCount; ++i)
        {
            if (i == 0)
            {
                Materials[i].SetFloat("_GlowRange", GlowStrength);
            }
            else
            {
                Materials[i].SetFloat("_RimStrength", RimStrength);
            }
        }

        // Glow rises 1 per second and wraps at 0.35, about every 0.35 s; rim rises 10 per second
        // and wraps at 10, about once a second.
        if (GlowStrength >= 0.35f)
        {
            GlowStrength = 0f;
        }

        if (RimStrength >= 10)
        {
            RimStrength = 0;
        }
    }


    private void ControlScale()
    {
        ScaleTimer += Time.deltaTime * ScaleSpeed;
        
        if (ScaleTimer < 1)
        {
            gameObject.transform.localScale = new Vector3(StartScale, StartScale, StartScaleZ);
        }

        // At ScaleSpeed 5 the timer reaches 1 after 0.2 s, so the object shows MaxScale for one
        // frame in every 0.2 s and StartScale otherwise; z always keeps its start value.
        if (ScaleTimer>= 1f)
        {
            ScaleTimer = 0;
            gameObject.transform.localScale = new Vector3(MaxScale, MaxScale,StartScaleZ);
        }
    }

    private void CalDisAlpha()
    {
        if (BattleFacade.GetInstance().GetEnemy() != null && BattleFacade.GetInstance().GetMainChar() != null)
        {
            var HeartPos = BattleFacade.GetInstance().GetEnemyCalPos().position;
            var MainPos= BattleFacade.GetInstance().GetCalPos().position;

            // Within 2 units vertically and 10 overall, alpha and volume fall linearly with
            // distance: 4 units away gives 1 - 4/10 = 0.6. If the enemy or main character is null,
            // nothing is set.
            if (Mathf.Abs(HeartPos.y - MainPos.y) <= lightMaxDis_Y && Vector3.Distance(HeartPos,MainPos) <= lightMaxDis_XZ)
            {
                var a = 1- Mathf.Clamp(Vector3.Distance(HeartPos,MainPos),0,lightMaxDis_XZ)/lightMaxDis_XZ;
                
                Materials[0].SetFloat("_Alpha",a);
                MonoInstanceBase<AudioManager>.GetInstance().SetMusicVolume(a);
            }
            else
            {
                Materials[0].SetFloat("_Alpha",0);
                MonoInstanceBase<AudioManager>.GetInstance().SetMusicVolume(0);
            }
        }
    }

    private void Update()
    {
        UseLightEffect();
        ControlScale();
        CalDisAlpha();
    }
}
