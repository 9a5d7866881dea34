using RenmeFen.ServerInterface.Definitions.NewClient;

namespace RenmeFen.ServerInterface.Managers.PlayerManagement
{
	/// <summary>
	/// The played character: the player command and the stats command (below skill ids).
	/// </summary>
	public class Player : DataObject
	{
		/// <summary>
		/// Strings start empty rather than null, so the string properties read as empty before the
		/// first player or stats command.
		/// </summary>
		private uint _Tag;
		private string _Name = string.Empty;
		private string _Title = string.Empty;
		private string _GodName = string.Empty;
		private string _Range = string.Empty;
		private string _RangeType = string.Empty;
		private uint _Face;
		private StatFlags _StatFlags;
		private CharacterFlags _CharacterFlags;
		private short _Level;
		private ulong _Experience;
		private short _ItemPower;
		private short _Health, _MaxHealth, _Mana, _MaxMana, _Grace, _MaxGrace, _Food, _GolemHealth, _GolemMaxHealth;
		private int _Speed, _WeaponSpeed;
		private short _WeaponClass, _ArmourClass, _Damage;
		private short _Strength, _Dexterity, _Intellegence, _Wisdom, _Constitution, _Charisma, _Power;
		private short _BaseStrength, _BaseDexterity, _BaseIntellegence, _BaseWisdom, _BaseConstitution, _BaseCharisma, _BasePower;
		private short _RaceStrength, _RaceDexterity, _RaceIntellegence, _RaceWisdom, _RaceConstitution, _RaceCharisma, _RacePower;
		private short _AppliedStrength, _AppliedDexterity, _AppliedIntellegence, _AppliedWisdom, _AppliedConstitution, _AppliedCharisma, _AppliedPower;

		/// <summary>
		/// Tag is 0 until a player command brings a nonzero tag.
		/// </summary>
		public bool ValidPlayer => Tag != 0;

		/// <summary>
		/// Every setter goes through SetProperty with its own name. A new property must do the same
		/// to be named among the changed properties.
		/// </summary>
		public uint Tag { get => _Tag; set => SetProperty(ref _Tag, value, nameof(Tag)); }
		public string Name { get => _Name; set => SetProperty(ref _Name, value, nameof(Name)); }
		public string Title { get => _Title; set => SetProperty(ref _Title, value, nameof(Title)); }
		public string GodName { get => _GodName; set => SetProperty(ref _GodName, value, nameof(GodName)); }
		/// <summary>What the range slot holds, e.g. "nothing" of "Range: nothing".</summary>
		public string Range { get => _Range; set => SetProperty(ref _Range, value, nameof(Range)); }
		/// <summary>The kind of range slot, e.g. "Range" or "Skill".</summary>
		public string RangeType { get => _RangeType; set => SetProperty(ref _RangeType, value, nameof(RangeType)); }
		public uint Face { get => _Face; set => SetProperty(ref _Face, value, nameof(Face)); }
		/// <summary>
		/// Set from the 16-bit flags stat read as unsigned, so a set top bit gives 0x8000 rather
		/// than a sign-extended value.
		/// </summary>
		public StatFlags StatFlags { get => _StatFlags; set => SetProperty(ref _StatFlags, value, nameof(StatFlags)); }
		/// <summary>
		/// Set from the 32-bit charflags stat.
		/// </summary>
		public CharacterFlags CharacterFlags { get => _CharacterFlags; set => SetProperty(ref _CharacterFlags, value, nameof(CharacterFlags)); }
		public short Level { get => _Level; set => SetProperty(ref _Level, value, nameof(Level)); }
		/// <summary>
		/// Set only from the 64-bit experience stat, cast to unsigned. The 32-bit experience stat
		/// leaves it unchanged.
		/// </summary>
		public ulong Experience { get => _Experience; set => SetProperty(ref _Experience, value, nameof(Experience)); }
		public short ItemPower { get => _ItemPower; set => SetProperty(ref _ItemPower, value, nameof(ItemPower)); }
		/// <summary>
		/// Health through GolemMaxHealth each hold one signed 16-bit stat, from -32768 to 32767.
		/// </summary>
		public short Health { get => _Health; set => SetProperty(ref _Health, value, nameof(Health)); }
		public short MaxHealth { get => _MaxHealth; set => SetProperty(ref _MaxHealth, value, nameof(MaxHealth)); }
		public short Mana { get => _Mana; set => SetProperty(ref _Mana, value, nameof(Mana)); }
		public short MaxMana { get => _MaxMana; set => SetProperty(ref _MaxMana, value, nameof(MaxMana)); }
		public short Grace { get => _Grace; set => SetProperty(ref _Grace, value, nameof(Grace)); }
		public short MaxGrace { get => _MaxGrace; set => SetProperty(ref _MaxGrace, value, nameof(MaxGrace)); }
		public short Food { get => _Food; set => SetProperty(ref _Food, value, nameof(Food)); }
		public short GolemHealth { get => _GolemHealth; set => SetProperty(ref _GolemHealth, value, nameof(GolemHealth)); }
		public short GolemMaxHealth { get => _GolemMaxHealth; set => SetProperty(ref _GolemMaxHealth, value, nameof(GolemMaxHealth)); }
		/// <summary>Speed times 100 (125 is 1.25).</summary>
		public int Speed { get => _Speed; set => SetProperty(ref _Speed, value, nameof(Speed)); }
		/// <summary>Weapon speed times 100.</summary>
		public int WeaponSpeed { get => _WeaponSpeed; set => SetProperty(ref _WeaponSpeed, value, nameof(WeaponSpeed)); }
		public short WeaponClass { get => _WeaponClass; set => SetProperty(ref _WeaponClass, value, nameof(WeaponClass)); }
		public short ArmourClass { get => _ArmourClass; set => SetProperty(ref _ArmourClass, value, nameof(ArmourClass)); }
		public short Damage { get => _Damage; set => SetProperty(ref _Damage, value, nameof(Damage)); }

		/// <summary>
		/// Current, Base, Race and Applied values each come from their own stat id and are never
		/// combined here.
		/// </summary>
		public short Strength { get => _Strength; set => SetProperty(ref _Strength, value, nameof(Strength)); }
		public short Dexterity { get => _Dexterity; set => SetProperty(ref _Dexterity, value, nameof(Dexterity)); }
		public short Intellegence { get => _Intellegence; set => SetProperty(ref _Intellegence, value, nameof(Intellegence)); }
		public short Wisdom { get => _Wisdom; set => SetProperty(ref _Wisdom, value, nameof(Wisdom)); }
		public short Constitution { get => _Constitution; set => SetProperty(ref _Constitution, value, nameof(Constitution)); }
		public short Charisma { get => _Charisma; set => SetProperty(ref _Charisma, value, nameof(Charisma)); }
		public short Power { get => _Power; set => SetProperty(ref _Power, value, nameof(Power)); }

		public short BaseStrength { get => _BaseStrength; set => SetProperty(ref _BaseStrength, value, nameof(BaseStrength)); }
		public short BaseDexterity { get => _BaseDexterity; set => SetProperty(ref _BaseDexterity, value, nameof(BaseDexterity)); }
		public short BaseIntellegence { get => _BaseIntellegence; set => SetProperty(ref _BaseIntellegence, value, nameof(BaseIntellegence)); }
		public short BaseWisdom { get => _BaseWisdom; set => SetProperty(ref _BaseWisdom, value, nameof(BaseWisdom)); }
		public short BaseConstitution { get => _BaseConstitution; set => SetProperty(ref _BaseConstitution, value, nameof(BaseConstitution)); }
		public short BaseCharisma { get => _BaseCharisma; set => SetProperty(ref _BaseCharisma, value, nameof(BaseCharisma)); }
		public short BasePower { get => _BasePower; set => SetProperty(ref _BasePower, value, nameof(BasePower)); }

		public short RaceStrength { get => _RaceStrength; set => SetProperty(ref _RaceStrength, value, nameof(RaceStrength)); }
		public short RaceDexterity { get => _RaceDexterity; set => SetProperty(ref _RaceDexterity, value, nameof(RaceDexterity)); }
		public short RaceIntellegence { get => _RaceIntellegence; set => SetProperty(ref _RaceIntellegence, value, nameof(RaceIntellegence)); }
		public short RaceWisdom { get => _RaceWisdom; set => SetProperty(ref _RaceWisdom, value, nameof(RaceWisdom)); }
		public short RaceConstitution { get => _RaceConstitution; set => SetProperty(ref _RaceConstitution, value, nameof(RaceConstitution)); }
		public short RaceCharisma { get => _RaceCharisma; set => SetProperty(ref _RaceCharisma, value, nameof(RaceCharisma)); }
		public short RacePower { get => _RacePower; set => SetProperty(ref _RacePower, value, nameof(RacePower)); }

		public short AppliedStrength { get => _AppliedStrength; set => SetProperty(ref _AppliedStrength, value, nameof(AppliedStrength)); }
		public short AppliedDexterity { get => _AppliedDexterity; set => SetProperty(ref _AppliedDexterity, value, nameof(AppliedDexterity)); }
		public short AppliedIntellegence { get => _AppliedIntellegence; set => SetProperty(ref _AppliedIntellegence, value, nameof(AppliedIntellegence)); }
		public short AppliedWisdom { get => _AppliedWisdom; set => SetProperty(ref _AppliedWisdom, value, nameof(AppliedWisdom)); }
		public short AppliedConstitution { get => _AppliedConstitution; set => SetProperty(ref _AppliedConstitution, value, nameof(AppliedConstitution)); }
		public short AppliedCharisma { get => _AppliedCharisma; set => SetProperty(ref _AppliedCharisma, value, nameof(AppliedCharisma)); }
		public short AppliedPower { get => _AppliedPower; set => SetProperty(ref _AppliedPower, value, nameof(AppliedPower)); }
	}
}
