/*
 * Shows the DamageShow text through the assigned HUD text root at this object's transform when
 * CallDamageHUd runs, but only if the object is flagged as a boss or a minion and a root is set.
 */
using UnityEngine;

public class HUDCall : MonoBehaviour {
    public bl_HUDText HUDRoot;
    public bool BossType = false;
    public bool MinionType = false;
    public string DamageShow;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void CallDamageHUd()
    {
        // Boss is checked first, but both branches make the same call, so either flag alone
        // enables the text.
        if (BossType)
        {
            if (HUDRoot != null)
            {
                HUDRoot.NewText(DamageShow, transform);
            }
        }
        else if (MinionType)
        {
            if (HUDRoot != null)
            {
                HUDRoot.NewText(DamageShow, transform);
            }
        }
    }
}
