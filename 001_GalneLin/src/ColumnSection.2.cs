/*
 * Names a column slot: none, the first column or the second column.
 */
using UnityEngine;

public enum ColumnSection
{
    None,
    First,
    Second
}
