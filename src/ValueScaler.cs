/*
 * Serializable holder of a multiplier, 1 by default.
 */
using System;

[Serializable]
public class ValueScaler
{
    public float multiplier = 1;
}
