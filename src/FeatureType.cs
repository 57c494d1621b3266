/*
 * Lists three terrain feature kinds, serializable, with fixed integer values.
 */
using System;

[Serializable]
public enum FeatureType
{
    Mountains = 0,
    Hills = 1,
    Plateaus = 2
}
