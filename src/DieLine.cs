/*
 * Holds one line's DieBlock children. Init fills the list and skips blocks on inactive objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class DieLine
    : MonoBehaviour
{
    [HideInInspector]
    public List<DieBlock> DieBlocks;

    public void Init()
    {
        DieBlocks = new List<DieBlock>(transform.GetComponentsInChildren<DieBlock>());
    }
}
