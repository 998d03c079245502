/*
 * Holds one MW scope acquisition as a 6,144-byte buffer and decodes it into float curves. Each
 * channel takes 512 four-byte floats, so curve n starts at byte n × 2048.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.CallaRex.LVScopeMW
{
   [Serializable]
   internal class ScopeData : LVAcqData
   {
      private const int NB_BYTES = 6 * 1024;

      public const int NBR_ACQ_POINTS = 512;

      public const int NBR_POINTS_TO_DISPLAYED = NBR_ACQ_POINTS/2;

      public ScopeData()
         : base(LVAcqDataType.LVScopeMW, NB_BYTES)
      {

      }

      /// <summary>
      /// Copies every byte of mData into the new instance's buffer, which has the same size.
      /// </summary>
      public override object Clone()
      {
         ScopeData data = new ScopeData();

         for (int i = 0; i < mData.Length; i++)
         {
            data.mData[i] = mData[i];
         }
      
	      return data;
      }

      public float[] Channel1
      {
         get
         {
            return GetCurve(LVScopeData.CHANNEL_1);
         }
      }

      public float[] Channel2
      {
         get
         {
            return GetCurve(LVScopeData.CHANNEL_2);
         }
      }

      public float[] ExtTrig
      {
         get
         {
            return GetCurve(LVScopeData.EXT_TRIG);
         }
      }

      /// <summary>
      /// Each float is built from four consecutive bytes in native byte order. EXT_TRIG and any
      /// higher curve skip the loop and return 512 zeros, so ExtTrig always yields zeros.
      /// </summary>
      private float[] GetCurve(int curve)
      {
         float sample = 0.0f;
         short nbr_values = NBR_ACQ_POINTS;
         float[] rtn_value = new float[nbr_values];
         int offset;

         if (curve < LVScopeData.EXT_TRIG)
         {
            unsafe
            {
               for (int i = 0; i < nbr_values; i++)
               {
                  offset = i*4 + curve*NBR_ACQ_POINTS*4;

                  *((byte*)&sample) = mData[offset];
                  *(((byte*)&sample) + 1) = mData[offset+1];
                  *(((byte*)&sample) + 2) = mData[offset+2];
                  *(((byte*)&sample) + 3) = mData[offset+3];

                  rtn_value.SetValue(sample, i);
               }
            }
         }

         return rtn_value;
      }
   }
}
