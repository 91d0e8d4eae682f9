/*
 * Declares the CodeWriter enum with three values: LP, HWW and Repaired.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public enum CodeWriter
{
    LP,
    HWW,
    Repaired, //修复
}
