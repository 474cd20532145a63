/*
 * Instantiates count stage prefabs under the holder, placing each one StageOffset lower than the
 * one before and giving every block the style's platform colour. The first stage keeps angle 0,
 * and each later stage gets a random yaw of 36 × 0 to 9 steps, that is 0 to 324 degrees.
 */
using UnityEngine;

public class StageCreator
{
    private int _rotateStep = 36;
    private int _maxStepCount = 10;

    public void CreateStages(StageMaster prefab, Holder holder, int count, StyleInfo styleInfo)
    {
        int currentAngle = 0;
        Vector3 offset = Vector3.zero;

        for (int i = 0; i < count; i++)
        {
            var stage = Object.Instantiate(prefab);
            stage.transform.SetParent(holder.transform);
            stage.transform.localPosition = offset + Vector3.up * (-holder.StageOffset * i);
            if(i != 0)
            {
                int randomStepCount = Random.Range(0, _maxStepCount);
                currentAngle = _rotateStep * randomStepCount;
            }

            stage.transform.localRotation = Quaternion.Euler(0, currentAngle, 0);
            stage.transform.localScale = Vector3.one;
            foreach(var block in stage.Blocks)
            {
                block.Color = styleInfo.PlatformColor;
            }
        }
    }
}
