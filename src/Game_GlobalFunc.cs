using Ionic.Zip;

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Shared helpers. Color runs inside the static initialisers of Game_GlobalVar, so it is plain
/// arithmetic, and nothing in this class's own static set-up reads Game_GlobalVar.
/// Inside this class the method Color hides the type, so the type is written UnityEngine.Color.
/// </summary>
public static class Game_GlobalFunc
{
    // TIME-BASED ANIMATION //

    public enum Lerp_Type
    {
        EASE_IN,
        SMOOTHSTEP_EXPONENTIAL
    }

    /// <summary>
    /// One animated number (a money counter). A struct, so a field that was never assigned is
    /// already usable: current 0, not animating.
    /// </summary>
    public struct Lerp
    {
        public float current;
        public int current_int;
        public bool lerp;
        public float from;
        public float to;
        public float timeStart;
        public float timeEnd;
    }

    /// <summary>
    /// Starts moving l from 'from' to 'to' between the Time.fixedTime values tStart and tEnd.
    /// </summary>
    public static void lerpInit(ref Lerp l, float from, float to, float tStart, float tEnd)
    {
        l.from = from;
        l.to = to;
        l.timeStart = tStart;
        l.timeEnd = tEnd;
        l.current = from;
        l.current_int = (int)Math.Round(from);
        l.lerp = true;
    }

    /// <summary>
    /// Moves current on to the value for now; at the end it holds 'to' and lerp is cleared.
    /// </summary>
    public static void lerpUpdate(ref Lerp l)
    {
        if (!l.lerp)
        {
            return;
        }

        float t = progress(l.timeStart, l.timeEnd);
        l.current = l.from + (l.to - l.from) * t;
        l.current_int = (int)Math.Round(l.current);

        if (t >= 1f)
        {
            l.current = l.to;
            l.current_int = (int)Math.Round(l.to);
            l.lerp = false;
        }
    }

    /// <summary>
    /// The eased value between from and to for now: 'from' before tStart, 'to' after tEnd.
    /// </summary>
    public static float lerp(float from, float to, float tStart, float tEnd, Lerp_Type type)
    {
        return from + (to - from) * ease(progress(tStart, tEnd), type);
    }

    /// <summary>
    /// The position for now on a straight, even move from 'from' to 'to'.
    /// </summary>
    public static Vector3 move(Vector3 from, Vector3 to, float tStart, float tEnd)
    {
        return from + (to - from) * progress(tStart, tEnd);
    }

    /// <summary>
    /// Like move, but fast at first and settling exponentially into 'to' (pop-ups).
    /// </summary>
    public static Vector3 moveExponential(Vector3 from, Vector3 to, float tStart, float tEnd)
    {
        float t = progress(tStart, tEnd);
        float e = (float)((1.0 - Math.Pow(2.0, -10.0 * t)) / (1.0 - Math.Pow(2.0, -10.0)));
        return from + (to - from) * e;
    }

    /// <summary>
    /// A pulsing alpha between 0 and 'alpha' taken from the global clock, so everything that
    /// flashes does so in step.
    /// </summary>
    public static float textFlash(float alpha = 1f, float speed = 3f)
    {
        return alpha * (0.5f + 0.5f * Mathf.Sin(Time.fixedTime * speed));
    }

    // 0 at tStart, 1 at tEnd, clamped; a window of no length is already finished.
    static float progress(float tStart, float tEnd)
    {
        if (tEnd <= tStart)
        {
            return 1f;
        }
        return Mathf.Clamp((Time.fixedTime - tStart) / (tEnd - tStart), 0f, 1f);
    }

    static float ease(float t, Lerp_Type type)
    {
        if (type == Lerp_Type.SMOOTHSTEP_EXPONENTIAL)
        {
            // smoothstep of the squared progress: a slow start and a soft landing
            float u = t * t;
            return u * u * (3f - 2f * u);
        }
        // EASE_IN
        return t * t;
    }

    // COLOUR //

    /// <summary>
    /// 0-255 components to a colour (each divided by 255).
    /// </summary>
    public static UnityEngine.Color Color(int r, int g, int b, int a = 255)
    {
        return new UnityEngine.Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// c with its alpha replaced; the default alpha makes a transparent scheme colour visible.
    /// brightness scales r, g and b (1 keeps them).
    /// </summary>
    public static UnityEngine.Color ColorReplaceAlpha(UnityEngine.Color c, float alpha = 0.6f, float brightness = 1f)
    {
        return new UnityEngine.Color(c.r * brightness, c.g * brightness, c.b * brightness, alpha);
    }

    /// <summary>
    /// Colour equality; with ignoreAlpha only r, g and b are compared.
    /// </summary>
    public static bool ColorsAreSame(UnityEngine.Color a, UnityEngine.Color b, bool ignoreAlpha = false)
    {
        if (ignoreAlpha)
        {
            return new UnityEngine.Color(a.r, a.g, a.b, 1f) == new UnityEngine.Color(b.r, b.g, b.b, 1f);
        }
        return a == b;
    }

    /// <summary>
    /// True when r, g and b lie within 'tolerance' of each other (distance in colour space).
    /// </summary>
    public static bool ColorsAreSimilar(UnityEngine.Color a, UnityEngine.Color b, float tolerance = 0.2f)
    {
        float dr = a.r - b.r;
        float dg = a.g - b.g;
        float db = a.b - b.b;
        return Mathf.Sqrt(dr * dr + dg * dg + db * db) <= tolerance;
    }

    // RANDOM NUMBERS (all from UnityEngine.Random, so one seed repeats a run) //

    /// <summary>
    /// True with a 'percent' % chance.
    /// </summary>
    public static bool RandomRoll(int percent)
    {
        return UnityEngine.Random.Range(1, 101) <= percent;
    }

    /// <summary>
    /// True when the player's squad member has the ability and a roll under its bonus succeeds.
    /// </summary>
    public static bool RandomRollAbility(Player player, Football.Special ability)
    {
        Member member = player.match_Var.member_MatchOnly;
        if (member == null || !member.haveAbility(ability))
        {
            return false;
        }
        return RandomRoll((int)(member.getAbilityBonus(ability) * 100));
    }

    /// <summary>
    /// A random int in [min, max] (max included), most likely at skewTowards (clamped into the
    /// range) and falling off linearly to both ends. A non-zero 'log' writes the draw and its
    /// reason to the log.
    /// </summary>
    public static int RandomSkew(int min, int max, int skewTowards, string reason = "", int log = 0)
    {
        if (max <= min)
        {
            return min;
        }

        // triangular distribution over the cells min..max, peak in the middle of skewTowards' cell
        float range = max - min + 1;
        float peak = (Mathf.Clamp(skewTowards, min, max) - min + 0.5f) / range;
        float u = UnityEngine.Random.Range(0f, 1f);
        float x = u < peak ? Mathf.Sqrt(u * peak) : 1f - Mathf.Sqrt((1f - u) * (1f - peak));
        int value = Mathf.Clamp(min + Mathf.FloorToInt(x * range), min, max);

        if (log != 0)
        {
            Debug_Log.Out("Game_GlobalFunc.RandomSkew: " + reason + ": " + min + " to " + max + ", towards " + skewTowards + " = " + value, 3);
        }
        return value;
    }

    /// <summary>
    /// A bell-shaped random int in [min, max] (the mean of three even draws).
    /// </summary>
    public static int RandomGaussian(int min, int max, string reason = "")
    {
        if (max <= min)
        {
            return min;
        }

        float t = (UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f)) / 3f;
        return Mathf.Clamp(min + Mathf.FloorToInt(t * (max - min + 1)), min, max);
    }

    /// <summary>
    /// 'count' values in [min, max] whose mean is 'average' (clamped into the range). All start at
    /// the average; random amounts then move between random pairs, which keeps the sum.
    /// </summary>
    public static float[] NumbersWhichAverage(int count, float min, float max, float average)
    {
        float[] numbers = new float[count];
        average = Mathf.Clamp(average, min, max);
        for (int i = 0; i < count; i++)
        {
            numbers[i] = average;
        }

        for (int n = 0; n < count * 4; n++)
        {
            int i = UnityEngine.Random.Range(0, count);
            int j = UnityEngine.Random.Range(0, count);
            if (i != j)
            {
                float amount = UnityEngine.Random.Range(0f, Math.Min(numbers[i] - min, max - numbers[j]));
                numbers[i] -= amount;
                numbers[j] += amount;
            }
        }
        return numbers;
    }

    /// <summary>
    /// 'count' ints drawn from start .. start + range - 1; with 'unique' no number twice.
    /// </summary>
    public static List<int> PickNumbersFromRange(int count, int range, bool unique, int start)
    {
        List<int> pool = new List<int>();
        for (int i = 0; i < range; i++)
        {
            pool.Add(start + i);
        }

        List<int> picked = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int index = UnityEngine.Random.Range(0, pool.Count);
            picked.Add(pool[index]);
            if (unique)
            {
                pool.RemoveAt(index);
            }
        }
        return picked;
    }

    // GEOMETRY, CAMERA AND SCREEN //

    /// <summary>
    /// Direction from 'from' to 'to' in degrees: 0 = +y (world z), 90 = +x, as Ball.autoPass
    /// measures a flick.
    /// </summary>
    public static float Angle(Vector2 from, Vector2 to)
    {
        Vector2 dir = to - from;
        return Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The signed shortest turn from a to b in degrees (-180 .. 180).
    /// </summary>
    public static float DeltaAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    /// <summary>
    /// p turned clockwise by 'degrees' (the camera yaw), so a swipe up the screen points along the
    /// camera's heading on the pitch.
    /// </summary>
    public static Vector2 AngleRotate(Vector2 p, float degrees)
    {
        float r = degrees * Mathf.Deg2Rad;
        float c = Mathf.Cos(r);
        float s = Mathf.Sin(r);
        return new Vector2(p.x * c + p.y * s, -p.x * s + p.y * c);
    }

    /// <summary>
    /// Where a chaser running at chaserSpeed first meets a target moving along targetDir at
    /// targetSpeed; the target's position when it cannot be caught.
    /// </summary>
    public static Vector3 moveToIntercept(GameObject chaser, Vector3 chaserDir, float chaserSpeed, GameObject target, Vector3 targetDir, float targetSpeed)
    {
        Vector3 targetPos = target.transform.position;
        Vector3 toTarget = targetPos - chaser.transform.position;
        Vector3 targetVel = targetDir.normalized * targetSpeed;

        // |toTarget + targetVel * t| = chaserSpeed * t
        float a = targetVel.sqrMagnitude - chaserSpeed * chaserSpeed;
        float b = 2f * (toTarget.x * targetVel.x + toTarget.y * targetVel.y + toTarget.z * targetVel.z);
        float c = toTarget.sqrMagnitude;
        float t = -1f;

        if (Math.Abs(a) < 0.0001f)
        {
            if (b < 0f)
            {
                t = -c / b;
            }
        }
        else
        {
            float disc = b * b - 4f * a * c;
            if (disc >= 0f)
            {
                float root = Mathf.Sqrt(disc);
                float t1 = (-b - root) / (2f * a);
                float t2 = (-b + root) / (2f * a);
                t = Math.Min(t1, t2);
                if (t < 0f)
                {
                    t = Math.Max(t1, t2);
                }
            }
        }

        if (t > 0f)
        {
            return targetPos + targetVel * t;
        }
        return targetPos;
    }

    /// <summary>
    /// True when a and b differ by more than 'tolerance'.
    /// </summary>
    public static bool isDifferent(float a, float b, float tolerance)
    {
        return Math.Abs(a - b) > tolerance;
    }

    /// <summary>
    /// Turns a fixed camera smoothly towards the target.
    /// </summary>
    public static void CameraLookAt(Transform cam, Transform target, float speed)
    {
        Quaternion look = Quaternion.LookRotation(target.position - cam.position);
        cam.rotation = Quaternion.Slerp(cam.rotation, look, speed * Time.deltaTime);
    }

    /// <summary>
    /// The size of the camera's view at 'distance' (vertical field of view in degrees), kept in
    /// Game_GlobalVar.frustumWidth / frustumHeight.
    /// </summary>
    public static void calcCameraFrustumSize(float distance, float fieldOfView, float aspect)
    {
        float height = 2f * distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        Game_GlobalVar.frustumHeight = (int)height;
        Game_GlobalVar.frustumWidth = (int)(height * aspect);
    }

    /// <summary>
    /// A world position as a position on the overlay canvas.
    /// </summary>
    public static Vector2 WorldToCanvas(Canvas canvas, Vector3 world, Camera cam)
    {
        return RectTransformUtility.WorldToScreenPoint(cam, world) / canvas.scaleFactor;
    }

    /// <summary>
    /// A tall notched iPhone screen (longer side more than twice the shorter).
    /// </summary>
    public static bool is_iPhoneX()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer
            && (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height) > 2f;
    }

    // MONEY AND ADS //

    /// <summary>
    /// Adds 'amount' (negative for costs) to the club's money and logs why; callers that log a
    /// summary themselves pass log = false.
    /// </summary>
    public static void Cash(int amount, string reason, bool log = true)
    {
        Soccer.saveData.cash += amount;
        if (log)
        {
            Debug_Log.Out("Game_GlobalFunc.Cash: " + reason + " = " + convertToCurrency(amount, false, true) + ", cash = " + convertToCurrency(Soccer.saveData.cash, false, true), 3);
        }
    }

    public static int Cash_Get()
    {
        return Soccer.saveData.cash;
    }

    /// <summary>
    /// Credits a bought cash pack.
    /// </summary>
    public static void Cash_IAP(int amount)
    {
        Cash(amount, "IAP cash purchase");
    }

    /// <summary>
    /// The reward of one watched ad: Game_Settings.bonus_Ads in a top league, scaled down the
    /// tiers like the match bonus and adjusted for the country like the other league money.
    /// </summary>
    public static int Ad_GetCash()
    {
        return Soccer.currentLeague.Money_League((int)(Game.game.gameSettings.bonus_Ads * Soccer.currentLeague.LeagueCombo() / 10f));
    }

    /// <summary>
    /// Shows the post-match interstitial, unless ads were removed.
    /// </summary>
    public static void Ad_ShowAd()
    {
        if (Soccer.saveSettings.setting_Remove_Ads)
        {
            return;
        }
        Soccer.soccer.AdsUnity.ShowAd();
    }

    /// <summary>
    /// Money as text: with 'symbol' a leading $, with 'full' every digit (1,250,000), otherwise
    /// cut short from a thousand on (12.5K, 1.25M).
    /// </summary>
    public static string convertToCurrency(int amount, bool symbol = false, bool full = false)
    {
        long value = Math.Abs((long)amount);
        string text;

        if (full || value < 1000)
        {
            text = value.ToString("N0", CultureInfo.InvariantCulture);
        }
        else if (value < 1000000)
        {
            text = ((value / 100) / 10m).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        }
        else
        {
            text = ((value / 10000) / 100m).ToString("0.##", CultureInfo.InvariantCulture) + "M";
        }

        return (amount < 0 ? "-" : "") + (symbol ? "$" : "") + text;
    }

    // SAVE ARCHIVE //
    // Game_GlobalVar.saveFile / saveSettingsFile are disposed after start-up, so each call opens the
    // archive again from its path: SAVE_GAME.sav, or Keep/SAVE_SETTINGS.sav for the settings.

    public static bool zipFileContains(ZipFile zip, string entry)
    {
        return useSaveFile(z => z.ContainsEntry(entry));
    }

    public static long zipFileSize(ZipFile zip, string entry)
    {
        return useSaveFile(z => z.ContainsEntry(entry) ? z[entry].UncompressedSize : 0);
    }

    /// <summary>
    /// Copies one entry of SAVE_GAME.sav to another (X.xml to its backup X.old).
    /// </summary>
    public static void Copy(ZipFile zip, string fromEntry, string toEntry)
    {
        useSaveFile(z =>
        {
            MemoryStream data = new MemoryStream();
            getEntry(z, fromEntry).Extract(data);
            z.UpdateEntry(toEntry, data.ToArray());
            z.Save();
            return true;
        });
    }

    /// <summary>
    /// Writes the (rewound) stream as 'entry' of SAVE_GAME.sav; savePath is the part's plain-file
    /// path, used in the log only.
    /// </summary>
    public static void Compress(MemoryStream xml, ZipFile zip, string entry, string savePath)
    {
        useSaveFile(z =>
        {
            z.UpdateEntry(entry, xml);
            z.Save();
            return true;
        });
        Debug_Log.Out("Game_GlobalFunc.Compress: " + entry + " (" + savePath + ") -> " + Game_GlobalVar.saveFile_path, 2);
    }

    /// <summary>
    /// Reads an entry of SAVE_GAME.sav into the stream. The Load methods pass the main entry name
    /// also when loading the backup; loadPath tells them apart, so the entry named by its file
    /// name (X.old for path_backup) is read when the archive has it.
    /// </summary>
    public static void Extract(MemoryStream into, ZipFile zip, string entry, string loadPath)
    {
        string name = Path.GetFileName(loadPath);
        useSaveFile(z =>
        {
            getEntry(z, name != string.Empty && z.ContainsEntry(name) ? name : entry).Extract(into);
            return true;
        });
    }

    /// <summary>
    /// Writes the (rewound) stream as 'entry' of the settings archive, encrypted with 'password'.
    /// </summary>
    public static void CompressFileWithPassword(MemoryStream xml, ZipFile zip, string entry, string password)
    {
        useZip(Game_GlobalVar.saveSettingsFile_path, ref Game_GlobalVar.zipFileSettingsInUse, ref Game_GlobalVar.zipFileSettingsInUse_Message, z =>
        {
            z.Password = password;
            z.UpdateEntry(entry, xml);
            z.Save();
            return true;
        });
    }

    /// <summary>
    /// Reads 'entry' of the settings archive with 'password'. Save_Settings.Load gives up on any
    /// failure in archive mode, so when the archive cannot be read (missing, damaged, wrong
    /// password) the entry comes from its backup archive SAVE_SETTINGS.old instead, and
    /// Save_Settings.usingBackup tells Soccer.OnBegin to copy that backup back. When the backup
    /// fails as well, the first error is thrown.
    /// </summary>
    public static void ExtractFileWithPassword(MemoryStream into, ZipFile zip, string entry, string password)
    {
        try
        {
            extractWithPassword(Game_GlobalVar.saveSettingsFile_path, into, entry, password);
        }
        catch (Exception error)
        {
            if (!File.Exists(Game_GlobalVar.saveSettingsFile_path_backup))
            {
                throw;
            }

            Debug_Log.Out("Game_GlobalFunc.ExtractFileWithPassword: " + error.Message + ", reading the backup = " + Game_GlobalVar.saveSettingsFile_path_backup, 4, null, Debug_Log_Color.ORANGE);
            into.SetLength(0);
            try
            {
                extractWithPassword(Game_GlobalVar.saveSettingsFile_path_backup, into, entry, password);
            }
            catch (Exception)
            {
                throw error;
            }
            Save_Settings.usingBackup = true;
        }
    }

    /// <summary>
    /// True when every entry of the archive reads back (structure and checksums). A missing
    /// archive has nothing to repair and counts as valid.
    /// </summary>
    public static bool ValidateZip(string path)
    {
        return validate(path, null);
    }

    /// <summary>
    /// As ValidateZip, with the settings password: an archive that the password does not open is
    /// not valid.
    /// </summary>
    public static bool ValidateZipSettings(string path)
    {
        return validate(path, Game_GlobalVar.saveSettingsFile_password);
    }

    /// <summary>
    /// Replaces an unreadable SAVE_GAME.sav with a new one written from the career in memory.
    /// </summary>
    public static void ReSaveAll()
    {
        if (Soccer.teamPlayer == null)
        {
            // no career loaded, so nothing in memory to write; start-up deals with the archive
            return;
        }

        Debug_Log.Out("Game_GlobalFunc.ReSaveAll: save archive unreadable, writing it again: " + Game_GlobalVar.saveFile_path, 5, null, Debug_Log_Color.RED);
        File.Delete(Game_GlobalVar.saveFile_path);

        Soccer.saveData.Save(Save_Data.path);
        Save_Changes.Save(Save_Changes.path);
        Soccer.teamPlayer.Save(Team.path);
        Soccer.currentLeague.Save(League.path);
        Soccer.fixtures.Save(Fixtures.path);
        Transfers.Save(Transfers.path);
        Position.Save(Position.path);
        Tactic.Save(Tactic.path);
        History.Save(History.path);
    }

    /// <summary>
    /// Replaces an unreadable settings archive with a new one written from the settings in memory.
    /// </summary>
    public static void ReSaveAllSettings()
    {
        Debug_Log.Out("Game_GlobalFunc.ReSaveAllSettings: settings archive unreadable, writing it again: " + Game_GlobalVar.saveSettingsFile_path, 5, null, Debug_Log_Color.RED);
        File.Delete(Game_GlobalVar.saveSettingsFile_path);

        Soccer.saveSettings.Save(Save_Settings.path);
    }

    /// <summary>
    /// The public Download folder on Android; null elsewhere.
    /// </summary>
    public static string GetAndroidDownloadFolder()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return null;
        }

        AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment");
        AndroidJavaObject folder = environment.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", environment.GetStatic<string>("DIRECTORY_DOWNLOADS"));
        return folder.Call<string>("getAbsolutePath");
    }

    static T useSaveFile<T>(Func<ZipFile, T> work)
    {
        return useZip(Game_GlobalVar.saveFile_path, ref Game_GlobalVar.zipFileInUse, ref Game_GlobalVar.zipFileInUse_Message, work);
    }

    // Opens the archive at path (a new, empty one when there is no file yet) for one piece of work.
    // inUse is set while it is open; finding it already set is logged once.
    static T useZip<T>(string path, ref bool inUse, ref bool inUse_Message, Func<ZipFile, T> work)
    {
        if (inUse && !inUse_Message)
        {
            Debug_Log.Out("Game_GlobalFunc: archive already in use = " + path, 4, null, Debug_Log_Color.ORANGE);
            inUse_Message = true;
        }

        inUse = true;
        try
        {
            using (ZipFile z = File.Exists(path) ? ZipFile.Read(path) : new ZipFile(path))
            {
                return work(z);
            }
        }
        finally
        {
            inUse = false;
        }
    }

    static ZipEntry getEntry(ZipFile z, string entry)
    {
        ZipEntry e = z[entry];
        if (e == null)
        {
            throw new FileNotFoundException("entry " + entry + " is not in the archive " + z.Name);
        }
        return e;
    }

    static void extractWithPassword(string path, MemoryStream into, string entry, string password)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("no archive " + path);
        }

        useZip(path, ref Game_GlobalVar.zipFileSettingsInUse, ref Game_GlobalVar.zipFileSettingsInUse_Message, z =>
        {
            getEntry(z, entry).ExtractWithPassword(into, password);
            return true;
        });
    }

    static bool validate(string path, string password)
    {
        if (!File.Exists(path))
        {
            return true;
        }

        try
        {
            using (ZipFile z = ZipFile.Read(path))
            {
                foreach (ZipEntry e in z)
                {
                    if (password == null)
                    {
                        e.Extract(Stream.Null);
                    }
                    else
                    {
                        e.ExtractWithPassword(Stream.Null, password);
                    }
                }
            }
            return true;
        }
        catch (Exception error)
        {
            Debug_Log.Out("Game_GlobalFunc.validate: archive not readable = " + path + ", " + error.Message, 4, null, Debug_Log_Color.ORANGE);
            return false;
        }
    }

    // TEXT AND DATA //

    /// <summary>
    /// The asset's lines (CRLF, LF or CR endings); the callers split the cells.
    /// </summary>
    public static string[] parseCSV(TextAsset asset)
    {
        return asset.text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
    }

    /// <summary>
    /// The asset's lines, at least three entries; a line that is not there (or no asset) is null.
    /// </summary>
    public static string[] readLinesFromTextAsset(TextAsset asset)
    {
        if (asset == null)
        {
            return new string[3];
        }

        string[] lines = parseCSV(asset);
        string[] result = new string[Math.Max(3, lines.Length)];
        Array.Copy(lines, result, lines.Length);
        return result;
    }

    /// <summary>
    /// The first number in a text, thousands commas allowed, negative when a minus sign comes
    /// right before it or before its $ ("-$1.5M" gives -1.5); 0 when there is none.
    /// </summary>
    public static float getNumberFromText(string text)
    {
        if (text == null)
        {
            return 0;
        }

        System.Text.RegularExpressions.Match m = Regex.Match(text, @"\d[\d,]*(\.\d+)?");
        if (!m.Success)
        {
            return 0;
        }

        float value = float.Parse(m.Value.Replace(",", ""), CultureInfo.InvariantCulture);
        int i = m.Index - 1;
        if (i >= 0 && text[i] == '$')
        {
            i--;
        }
        if (i >= 0 && text[i] == '-')
        {
            value = -value;
        }
        return value;
    }

    public static T convertStringToEnum<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// A language's display name from its enum name: CHINESE_SIMPLIFIED gives "Chinese Simplified".
    /// </summary>
    public static string convertLanguageToString(g_Localization language)
    {
        string[] words = language.ToString().ToLowerInvariant().Split('_');
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i].Length > 0)
            {
                words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
            }
        }
        return string.Join(" ", words);
    }

    /// <summary>
    /// The text with 'spaces' spaces between its letters.
    /// </summary>
    public static string textAddSpaces(string text, int spaces)
    {
        StringBuilder spaced = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (i > 0)
            {
                spaced.Append(' ', spaces);
            }
            spaced.Append(text[i]);
        }
        return spaced.ToString();
    }

    public static string getOrdinalSuffix(int number)
    {
        int lastTwo = Math.Abs(number) % 100;
        if (lastTwo >= 11 && lastTwo <= 13)
        {
            return "th";
        }

        switch (lastTwo % 10)
        {
            case 1: return "st";
            case 2: return "nd";
            case 3: return "rd";
            default: return "th";
        }
    }

    /// <summary>
    /// Whole years from dob to the game date.
    /// </summary>
    public static int calcAge(DateTime dob)
    {
        DateTime today = Soccer.saveData.gameDate;
        int age = today.Year - dob.Year;
        if (dob > today.AddYears(-age))
        {
            age--;
        }
        return age;
    }

    // SCENE AND GUI //

    /// <summary>
    /// Records the GUI screen state; the state it replaces becomes currentGameState_prev.
    /// </summary>
    public static void GameState(g_GameState state)
    {
        if (state == Game_GlobalVar.currentGameState)
        {
            return;
        }
        Game_GlobalVar.currentGameState_prev = Game_GlobalVar.currentGameState;
        Game_GlobalVar.currentGameState = state;
    }

    /// <summary>
    /// SetActive only when the state differs.
    /// </summary>
    public static void SetActive(GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void SetArray(bool[] array, bool value)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = value;
        }
    }

    /// <summary>
    /// Switches the renderers of go and everything under it; with childName only those on or
    /// under a child of that name.
    /// </summary>
    public static void setChildRenderers(GameObject go, bool enabled, string childName = null)
    {
        foreach (Renderer r in go.transform.GetComponentsInChildren<Renderer>(true))
        {
            bool match = childName == null;
            for (Transform t = r.transform; !match && t != go.transform; t = t.parent)
            {
                match = t.name == childName;
            }

            if (match)
            {
                r.enabled = enabled;
            }
        }
    }

    /// <summary>
    /// Shows or hides the stands. Only the stands that GUI_OnSlider.SetStadium chose (the
    /// Soccer.Stadium_* set, null when none is chosen) are ever shown; showing them also undoes the
    /// hiding that a camera mode did.
    /// </summary>
    public static void showStadium(bool show)
    {
        bool visible = show && Soccer.Stadium_East_Seating != null;
        GameObject[] stands = {
            Soccer.Stadium_LowPoly_East_Seating, Soccer.Stadium_LowPoly_North_Seating, Soccer.Stadium_LowPoly_West_Seating, Soccer.Stadium_LowPoly_South_Seating,
            Soccer.Stadium_LowPoly_East_Seats, Soccer.Stadium_LowPoly_North_Seats, Soccer.Stadium_LowPoly_West_Seats, Soccer.Stadium_LowPoly_South_Seats,
            Soccer.Stadium_LowPoly_East_Roof, Soccer.Stadium_LowPoly_North_Roof, Soccer.Stadium_LowPoly_West_Roof, Soccer.Stadium_LowPoly_South_Roof,
            Soccer.Stadium_LowPoly_East_Lights, Soccer.Stadium_LowPoly_North_Lights, Soccer.Stadium_LowPoly_West_Lights, Soccer.Stadium_LowPoly_South_Lights
        };

        foreach (GameObject stand in stands)
        {
            if (stand != null)
            {
                setChildRenderers(stand, visible);
            }
        }
    }

    /// <summary>
    /// True when t has a direct child of that name.
    /// </summary>
    public static bool containsChildWithName(Transform t, string name)
    {
        foreach (Transform child in t.GetComponentsInChildren<Transform>(true))
        {
            if (child.parent == t && child.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An inactive object from the pool, or else a new copy of template under parent, added to
    /// the pool.
    /// </summary>
    public static GameObject getAvailableFromPool(List<GameObject> pool, GameObject template, GameObject parent)
    {
        foreach (GameObject pooled in pool)
        {
            if (!pooled.activeSelf)
            {
                return pooled;
            }
        }

        GameObject obj = UnityEngine.Object.Instantiate(template);
        obj.transform.SetParent(parent.transform, false);
        pool.Add(obj);
        return obj;
    }
}
