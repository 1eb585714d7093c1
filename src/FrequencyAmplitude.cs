/*
 * A serializable frequency and amplitude pair, both set together by the constructor.
 */
using System;

[Serializable]
public class FrequencyAmplitude {

    public float frequency;
    public float amplitude;

    public FrequencyAmplitude(float _frequency, float _amplitude)
    {
        frequency = _frequency;
        amplitude = _amplitude;
    }
}
