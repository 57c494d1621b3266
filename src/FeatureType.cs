using System;

[Serializable]
public enum FeatureType
{
    /// <summary>
    /// Explicit values keep stored data stable if members are reordered.
    /// </summary>
    Mountains = 0,
    Hills = 1,
    Plateaus = 2
}
