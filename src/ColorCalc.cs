/*
 * Precomputes byte lookup tables, which Init must build before use. PutOnWhite[c, alpha] and
 * WhiteBlend[alpha][c] both hold channel c at opacity alpha laid over white: (1-a)*255 + a*c with
 * a = alpha/255. Multi[i, j] holds i*j/255. Each value is passed through Brabenia.Floor.
 */
using System;

namespace SpriteEditor
{
	class ColorCalc
	{
		public static byte[,] PutOnWhite;
		public static byte[][] WhiteBlend;
		public static byte[,] Multi;

		public static void Init()
		{
			InitPutOnWhite();
			InitMulti();
		}

		private static void InitPutOnWhite()
		{
			PutOnWhite = new byte[256, 256];
			WhiteBlend = new byte[256][];
			for (var alpha = 0; alpha < 256; alpha++)
			{
				WhiteBlend[alpha] = new byte[256];
				for (var c = 0; c < 256; c++)
				{
					var alpha2 = (float)alpha / 255f;
					PutOnWhite[c, alpha] = Convert.ToByte(Brabenia.Floor((1f - alpha2) * 255f + alpha2 * c));
					WhiteBlend[alpha][c] = Convert.ToByte(Brabenia.Floor((1f - alpha2) * 255f + alpha2 * c));
				}
			}
		}

		private static void InitMulti()
		{
			Multi = new byte[256, 256];
			for (var i = 0; i < 256; i++)
			{
				for (var j = 0; j < 256; j++)
				{
					Multi[i, j] = Convert.ToByte(Brabenia.Floor((float)i / 255f * ((float)j / 255f) * 255f));
				}
			}
		}
	}
}
