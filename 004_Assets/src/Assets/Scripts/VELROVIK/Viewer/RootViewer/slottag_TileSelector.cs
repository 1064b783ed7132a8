/*
 * Subclass adding nothing to slottag_General, distinguishable only by type.
 */
using UnityEngine;
using VELROVIK;

public class slottag_TileSelector : slottag_General
{

}
