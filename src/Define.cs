// Save records, payment bits (SavePaymentData.eBit) and Sound.eBgm (4 + music) count songs from 0.
public enum eMusic
{
	Sound001 = 0,
	Sound002,
	Sound003,
	tutorial,
	Max,
	Invalid,
}

// Easy..Extra index SaveSoundData's four levels.
public enum eLevel
{
	Easy = 0,
	Normal,
	Hard,
	Extra,
	Invalid,
}

// DebugMenuScene varies the menus 0..20.
public enum eMenu
{
	Title = 0,
	Company,
	Top,
	SoundSelect,
	LevelSelect,
	Game,
	Result,
	Option,
	OptionGameSetting,
	NextMenu,
	Credit,
	MixModeTop,
	MixModeMusicSelect,
	MixModeEditSelect,
	MixModeEditVoiceSetting,
	MixModeEditVoice,
	MixModeEditAction,
	MixModeBpm,
	MixModePlay,
	MixModeInfo,
	Infomation,
	Invalid,
}

// Saved as an int: Invalid = 0 is "no record". Best first, so the unlock test rank >= SS holds for any rank.
public enum eRank
{
	Invalid = 0,
	SS,
	S,
	A,
	B,
	C,
	D,
	E,
}

// Chart [Type] and mix-mode actId hold these numbers.
public enum eAct
{
	Tap = 0,
	Flick,
	Press,
	PPPH,
	Romance,
	Kecak,
	OAD,
	Mawari,
	Matrix,
	Rosary,
	ThunderSnake,
}

// Chart [Dir] holds these numbers.
public enum eDir
{
	U = 0,
	D,
	L,
	R,
	Invalid,
}

namespace Common.Define
{
}
