/*
 * Network messages on UNet's MessageBase with hand-written serialisation. Each Serialize writes
 * its fields in a fixed order and the matching Deserialize reads them back in the same order and
 * types. Changing one side without the other misreads every later field. Ints are sent as packed
 * unsigned 32-bit values and cast back to int; floats are sent as singles; the formation arrays
 * use the generated Int32 array helpers.
 */
using Unity;
using UnityEngine;
using UnityEngine.Networking;

class MP_Message_ClientTest : MessageBase
{
    public int myInt;
    public string myString;
	public bool myBool;

    public override void Serialize(NetworkWriter writer)
    {
        // The unchecked cast round-trips, so -1 is sent as 4294967295 and read back as -1, but
        // negative values take the longest packed form.
        writer.WritePackedUInt32((uint)myInt);
        writer.Write(myString);
        writer.Write(myBool);

    }
    public override void Deserialize(NetworkReader reader)
    {
        myInt = (int)reader.ReadPackedUInt32();
        myString = reader.ReadString();
        myBool = reader.ReadBoolean();
    }
}

class MP_Message_ClientTeamData : MessageBase
{
    public string name;
    public int quality;
	public Football.Formation formation;
	/// <summary>
	/// The 11-entry arrays are only defaults; Deserialize replaces them with arrays of whatever
	/// length was sent.
	/// </summary>
	public int[] formation_length_attack = new int[11];
	public int[] formation_across_attack = new int[11];

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(name);
        writer.WritePackedUInt32((uint)quality);
		// The formation enum goes as a plain Int32, not packed, and must be read with ReadInt32.
		writer.Write((int)formation);
		Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, formation_length_attack);
		Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, formation_across_attack);
    }
    public override void Deserialize(NetworkReader reader)
    {
        name = reader.ReadString();
        quality = (int)reader.ReadPackedUInt32();
		formation = (Football.Formation)reader.ReadInt32();
		formation_length_attack = Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader);
		formation_across_attack = Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader);
    }
}

class MP_Message_ClientMemberData : MessageBase
{
    public int index;
    public int goalkeeping;
    public int tackling;
    public int passing;
    public int shooting;
    public int strength;
    public int dribbling;
    public int skill;
    public int speed;
    public float potential;

    public override void Serialize(NetworkWriter writer)
    {
        // Nine packed ints, index first, followed by potential as a float; the reads below follow
        // the same order.
        writer.WritePackedUInt32((uint)index);
        writer.WritePackedUInt32((uint)goalkeeping);
        writer.WritePackedUInt32((uint)tackling);
        writer.WritePackedUInt32((uint)passing);
        writer.WritePackedUInt32((uint)shooting);
        writer.WritePackedUInt32((uint)strength);
        writer.WritePackedUInt32((uint)dribbling);
        writer.WritePackedUInt32((uint)skill);
        writer.WritePackedUInt32((uint)speed);
        writer.Write(potential);
    }
    public override void Deserialize(NetworkReader reader)
    {
        index = (int)reader.ReadPackedUInt32();
        goalkeeping = (int)reader.ReadPackedUInt32();
        tackling = (int)reader.ReadPackedUInt32();
        passing = (int)reader.ReadPackedUInt32();
        shooting = (int)reader.ReadPackedUInt32();
        strength = (int)reader.ReadPackedUInt32();
        dribbling = (int)reader.ReadPackedUInt32();
        skill = (int)reader.ReadPackedUInt32();
        speed = (int)reader.ReadPackedUInt32();
        potential = reader.ReadSingle();
    }
}

/// <summary>
/// Carries one ability for the member at index: three packed ints, then the overall bonus and eight
/// per-skill float bonuses in the listed order.
/// </summary>
class MP_Message_ClientMemberAbilitiesData : MessageBase
{
    public int index;
    public int abilityNum;
    public int ability;
    public float bonus;
    public float goalkeeping_bonus;
    public float tackling_bonus;
    public float passing_bonus;
    public float shooting_bonus;
    public float strength_bonus;
    public float dribbling_bonus;
    public float skill_bonus;
    public float speed_bonus;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)index);
        writer.WritePackedUInt32((uint)abilityNum);
        writer.WritePackedUInt32((uint)ability);
        writer.Write(bonus);
        writer.Write(goalkeeping_bonus);
        writer.Write(tackling_bonus);
        writer.Write(passing_bonus);
        writer.Write(shooting_bonus);
        writer.Write(strength_bonus);
        writer.Write(dribbling_bonus);
        writer.Write(skill_bonus);
        writer.Write(speed_bonus);
    }
    public override void Deserialize(NetworkReader reader)
    {
        index = (int)reader.ReadPackedUInt32();
        abilityNum = (int)reader.ReadPackedUInt32();;
        ability = (int)reader.ReadPackedUInt32();
        bonus = reader.ReadSingle();
        goalkeeping_bonus = reader.ReadSingle();
        tackling_bonus = reader.ReadSingle();
        passing_bonus = reader.ReadSingle();
        shooting_bonus = reader.ReadSingle();
        strength_bonus = reader.ReadSingle();
        dribbling_bonus = reader.ReadSingle();
        skill_bonus = reader.ReadSingle();
        speed_bonus = reader.ReadSingle();
    }
}

/// <summary>
/// One boolean readiness flag, written and read as a single value.
/// </summary>
class MP_Message_ClientReady : MessageBase
{
	public bool isReady;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(isReady);
    }

    public override void Deserialize(NetworkReader reader)
    {
        isReady = reader.ReadBoolean();
    }
}
