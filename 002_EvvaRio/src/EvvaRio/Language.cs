/*
 * The enum has no explicit values, so Japanese is 0 and English is 1.
 */
namespace EvvaRio
{
	// 言語（Game.Initialize前の既定値が日本語になるよう先頭に置く）
	public enum Language
	{
		Japanese,
		English,
	}
}
