/*
 * Per-match flags that choose the toaster and toast scale and decide whether toasts spawn. Start
 * picks the scale, applies it to all toasters and toasts, then sets up toasts. Both results go
 * into static fields shared across the game, and UnscaleEverything returns the scale to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class VariantModifiers
{
    public bool classic = true;
    public bool toasts = true;
    public bool twoToastsByTeam = true;
    public bool small;
    public bool big;
    public bool noToasts;

    public static float CurrentScale = 1;
    public static bool CurrentHasToasts = true;

     const float scaleSmall = 0.5f, scaleBig = (7f/5f);
     const float classicProba = 1.5f, smallProba = 1f, bigProba = 0.75f;

     /// <summary>
     /// Apply all effects
     /// </summary>
     public void Start(int totalPlayCount)
     {
         CurrentScale = GetToasterSize(totalPlayCount);
         Toaster.ScaleAll(CurrentScale);
         Toast.ScaleAll(CurrentScale);
         CurrentHasToasts = SetUpToasts(totalPlayCount);
     }

     public static void UnscaleEverything()
     {
         CurrentScale = 1;
         Toaster.ScaleAll(1);
         Toast.ScaleAll(1);
     }

    bool SetUpToasts(int totalPlayCount)
     {
         Toast.SetAllVisible(false);
         
         bool spawnToasts = false;
         if (toasts && noToasts)
         {
             if (Match.CurrentPoint == 0 || totalPlayCount <= 1)
                 spawnToasts = true;
             else if (totalPlayCount == 2)
                 spawnToasts = false;
             else
                 spawnToasts = UnityEngine.Random.value < 0.5f;
         }
         else spawnToasts = toasts;

         foreach (Toaster toaster in Toaster.Currents)
         {
             bool hasTeamMate = toaster.teamMate != null;
             if (spawnToasts) toaster.leftSlot.FillWithToast();
             // The right slot is filled only for a toaster without a teammate or when
             // twoToastsByTeam is off, so a teamed toaster gets just its left-slot toast.
             if (spawnToasts && (!hasTeamMate || !twoToastsByTeam))
                 toaster.rightSlot.FillWithToast();
         }

         return spawnToasts;
     }

     float GetToasterSize(int totalPlayCount)
     {
         // Classic keeps normal size for points 0 to 2 and whenever totalPlayCount is at most 1.
         if (Match.CurrentPoint <= 2 && classic) return 1;
         if (totalPlayCount <= 1 && classic) return 1;
         
         bool currAllowBig = big && Toaster.Currents.Count < 3;

         // When exactly one size option is left it is returned without a roll; with none enabled
         // the range is 0 and the result falls through to 1.
         if (classic && !small && !currAllowBig) return 1;
         if (!classic && small && !currAllowBig) return scaleSmall;
         if (!classic && !small && currAllowBig) return scaleBig;

        //Get max range
        float totalProba = classic ? classicProba : 0;
         float rangeSmall = small ? smallProba : 0;
         float rangeBig = currAllowBig ? bigProba : 0;
         totalProba += rangeSmall + rangeBig;

         //Roll a dice between 0 and whole range and see where the roll lands
         //If classic is enabled, it's the range of the "small" that will be overridden (ie between 0 and rangeSmall)
         float rnd = UnityEngine.Random.Range(0, totalProba);
         // With all three options on, the range is 1.5 + 1 + 0.75 = 3.25: a roll below 1 gives
         // small, 1 to 1.75 gives big, and the rest gives normal size.
         if (small && rnd < rangeSmall) return scaleSmall;
         if (currAllowBig && rnd.IsBetween(rangeSmall, rangeSmall + rangeBig)) return scaleBig;

         return 1;
     }
     
}
