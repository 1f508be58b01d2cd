// Stand-in for the BX "dual" controller library (BX-6E1XP and the 5-series sensor programs). A device:
// it opens no socket and no serial port. Each call answers success (0); a ping or a search answers as one
// single-colour controller of 128 x 64. Programs are built into real file buffers; what would reach a
// screen is written to the console as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BX_DUALS_SDK
{
    /// <summary>
    /// Holds one program at a time. Adding a program, plain or G6, records its ProgramID and
    /// empties the area table; area calls store empty content, and the text and temperature calls
    /// store the given bytes by area number. Integrating writes the areas in ascending number, each
    /// as a ushort number, a ushort length and the content, into a buffer named P plus the ID in
    /// three digits (ID 0 gives P000). The G6 form adds a D file holding that name in ASCII.
    /// Buffers come from AllocHGlobal; the freeBuffer calls release them and zero the pointers, so
    /// a second free does nothing. Dynamic-area calls read text and paths as zero-terminated GBK
    /// strings.
    /// </summary>
    public class bx_dual_sdk
    {
        public enum E_ScreenColor_G56 { eSCREEN_COLOR_SINGLE = 1, eSCREEN_COLOR_DOUBLE, eSCREEN_COLOR_THREE, eSCREEN_COLOR_FULLCOLOR }

        public enum E_DoubleColorPixel_G56 { eDOUBLE_COLOR_PIXTYPE_1 = 1, eDOUBLE_COLOR_PIXTYPE_2 }

        public enum E_arrMode { eSINGLELINE, eMULTILINE }

        public enum E_txtDirection { pNORMAL }

        public struct Ping_data
        {
            public ushort ControllerType;
            public byte Color;
            public ushort ScreenWidth;
            public ushort ScreenHeight;
        }

        public struct EQprogramHeader
        {
            public byte FileType;
            public uint ProgramID;
            public byte ProgramStyle;
            public byte ProgramPriority;
            public byte ProgramPlayTimes;
            public ushort ProgramTimeSpan;
            public byte ProgramWeek;
            public ushort ProgramLifeSpan_sy;
            public byte ProgramLifeSpan_sm;
            public byte ProgramLifeSpan_sd;
            public ushort ProgramLifeSpan_ey;
            public byte ProgramLifeSpan_em;
            public byte ProgramLifeSpan_ed;
        }

        public struct EQprogramHeader_G6
        {
            public byte FileType;
            public uint ProgramID;
            public byte ProgramStyle;
            public byte ProgramPriority;
            public byte ProgramPlayTimes;
            public ushort ProgramTimeSpan;
            public byte SpecialFlag;
            public ushort CommExtendParaLen;
            public ushort ScheduNum;
            public ushort LoopValue;
            public byte Intergrate;
            public byte TimeAttributeNum;
            public ushort TimeAttribute0Offset;
            public byte ProgramWeek;
            public ushort ProgramLifeSpan_sy;
            public byte ProgramLifeSpan_sm;
            public byte ProgramLifeSpan_sd;
            public ushort ProgramLifeSpan_ey;
            public byte ProgramLifeSpan_em;
            public byte ProgramLifeSpan_ed;
            public byte PlayPeriodGrpNum;
        }

        public struct EQareaHeader
        {
            public byte AreaType;
            public ushort AreaX;
            public ushort AreaY;
            public ushort AreaWidth;
            public ushort AreaHeight;
        }

        public struct EQSound_6G
        {
            public byte SoundFlag;
            public byte SoundVolum;
            public byte SoundSpeed;
            public byte SoundDataMode;
            public uint SoundReplayTimes;
            public uint SoundReplayDelay;
            public ushort SoundReservedParaLen;
            public byte Soundnumdeal;
            public byte Soundlanguages;
            public byte Soundwordstyle;
            public uint SoundDataLen;
            public IntPtr SoundData;
        }

        public struct EQareaHeader_G6
        {
            public byte AreaType;
            public ushort AreaX;
            public ushort AreaY;
            public ushort AreaWidth;
            public ushort AreaHeight;
            public byte BackGroundFlag;
            public byte Transparency;
            public byte AreaEqual;
            public EQSound_6G stSoundData;
        }

        public struct EQpageHeader
        {
            public byte PageStyle;
            public byte DisplayMode;
            public byte ClearMode;
            public byte Speed;
            public ushort StayTime;
            public byte RepeatTime;
            public ushort ValidLen;
            public E_arrMode arrMode;
            public ushort fontSize;
            public uint color;
            public byte fontBold;
            public byte fontItalic;
            public E_txtDirection tdirection;
            public ushort txtSpace;
            public byte Valign;
            public byte Halign;
        }

        public struct EQpageHeader_G6
        {
            public byte PageStyle;
            public byte DisplayMode;
            public byte ClearMode;
            public byte Speed;
            public ushort StayTime;
            public byte RepeatTime;
            public ushort ValidLen;
            public byte CartoonFrameRate;
            public byte BackNotValidFlag;
            public E_arrMode arrMode;
            public ushort fontSize;
            public uint color;
            public byte fontBold;
            public byte fontItalic;
            public E_txtDirection tdirection;
            public ushort txtSpace;
            public byte Valign;
            public byte Halign;
        }

        public struct EQscreenframeHeader_G6
        {
            public byte FrameDispStype;
            public byte FrameDispSpeed;
            public byte FrameMoveStep;
            public byte FrameUnitLength;
            public byte FrameUnitWidth;
            public byte FrameDirectDispBit;
        }

        public struct EQPicAreaSoundHeader_G6
        {
            public byte SoundPerson;
            public byte SoundVolum;
            public byte SoundSpeed;
            public byte SoundDataMode;
            public uint SoundReplayTimes;
            public uint SoundReplayDelay;
            public ushort SoundReservedParaLen;
            public byte Soundnumdeal;
            public byte Soundlanguages;
            public byte Soundwordstyle;
        }

        public struct EQprogram
        {
            public string fileName;
            public byte fileType;
            public uint fileLen;
            public IntPtr fileAddre;
        }

        public struct EQprogram_G6
        {
            public string fileName;
            public byte fileType;
            public uint fileLen;
            public IntPtr fileAddre;
            public string dfileName;
            public byte dfileType;
            public uint dfileLen;
            public IntPtr dfileAddre;
        }

        private static readonly Encoding gbk = Encoding.GetEncoding("GBK");

        /// <summary>
        /// The program being edited: its number and each area's content, by area number.
        /// </summary>
        private static uint programID;
        private static readonly SortedDictionary<int, byte[]> areas = new SortedDictionary<int, byte[]>();

        public static int bxDual_InitSdk() { return 0; }

        public static int bxDual_ReleaseSdk() { areas.Clear(); return 0; }

        public static int bxDual_cmd_tcpPing(byte[] ip, ushort port, ref Ping_data data)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(ip) + ":" + port + " ping");
            return Answer(ref data);
        }

        public static int bxDual_cmd_uart_searchController(ref Ping_data data, byte[] com)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(com) + " search");
            return Answer(ref data);
        }

        private static int Answer(ref Ping_data data)
        {
            data.ControllerType = 0x0566;
            data.Color = 1;
            data.ScreenWidth = 128;
            data.ScreenHeight = 64;
            return 0;
        }

        public static int bxDual_program_setScreenParams_G56(E_ScreenColor_G56 color, ushort controllerType, E_DoubleColorPixel_G56 pixel) { return 0; }

        public static int bxDual_program_addProgram(ref EQprogramHeader header) { return NewProgram(header.ProgramID); }

        public static int bxDual_program_addProgram_G6(ref EQprogramHeader_G6 header) { return NewProgram(header.ProgramID); }

        private static int NewProgram(uint id)
        {
            programID = id;
            areas.Clear();
            return 0;
        }

        public static int bxDual_program_AddArea(int areaID, ref EQareaHeader header) { areas[areaID] = new byte[0]; return 0; }

        public static int bxDual_program_addArea_G6(int areaID, ref EQareaHeader_G6 header) { areas[areaID] = new byte[0]; return 0; }

        public static int bxDual_program_picturesAreaAddTxt(int areaID, byte[] str, byte[] fontName, ref EQpageHeader pheader) { areas[areaID] = str; return 0; }

        public static int bxDual_program_picturesAreaAddTxt_G6(int areaID, byte[] str, byte[] fontName, ref EQpageHeader_G6 pheader) { areas[areaID] = str; return 0; }

        public static int bxDual_program_picturesAreaChangeTxt_G6(int areaID, IntPtr str, ref EQpageHeader_G6 pheader) { areas[areaID] = CString(str); return 0; }

        public static int bxDual_program_picturesAreaAddFrame_G6(int areaID, ref EQscreenframeHeader_G6 sfHeader, byte[] picPath) { return 0; }

        public static int bxDual_program_pictureAreaEnableSound_G6(int areaID, EQPicAreaSoundHeader_G6 sheader, byte[] soundData) { return 0; }

        public static int bxDual_program_SetSensorAreaTemperature_G5(int areaID, byte displayMode, byte clearMode, byte speed, byte stayTime,
            byte repeatTime, byte transparency, byte saveTime, byte year, byte month, byte[] str, byte fontSize, byte[] fontName, byte fontColor)
        {
            areas[areaID] = str;
            return 0;
        }

        public static int bxDual_program_deleteProgram() { areas.Clear(); return 0; }

        public static int bxDual_program_deleteProgram_G6() { areas.Clear(); return 0; }

        public static int bxDual_program_IntegrateProgramFile(ref EQprogram program)
        {
            program.fileName = "P" + programID.ToString("D3");
            program.fileType = 0;
            program.fileAddre = Buffer(ProgramBytes(), out program.fileLen);
            return 0;
        }

        /// <summary>
        /// Builds the program file (each area: number, content length, content) and the list file
        /// that names it.
        /// </summary>
        public static int bxDual_program_IntegrateProgramFile_G6(ref EQprogram_G6 program)
        {
            program.fileName = "P" + programID.ToString("D3");
            program.fileType = 0;
            program.fileAddre = Buffer(ProgramBytes(), out program.fileLen);
            program.dfileName = "D" + programID.ToString("D3");
            program.dfileType = 1;
            program.dfileAddre = Buffer(Encoding.ASCII.GetBytes(program.fileName), out program.dfileLen);
            return 0;
        }

        private static byte[] ProgramBytes()
        {
            MemoryStream file = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(file);
            foreach (KeyValuePair<int, byte[]> area in areas)
            {
                writer.Write((ushort)area.Key);
                writer.Write((ushort)area.Value.Length);
                writer.Write(area.Value);
            }
            return file.ToArray();
        }

        private static IntPtr Buffer(byte[] bytes, out uint length)
        {
            length = (uint)bytes.Length;
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            return buffer;
        }

        public static int bxDual_program_freeBuffer(ref EQprogram program)
        {
            Free(ref program.fileAddre);
            return 0;
        }

        public static int bxDual_program_freeBuffer_G6(ref EQprogram_G6 program)
        {
            Free(ref program.fileAddre);
            Free(ref program.dfileAddre);
            return 0;
        }

        private static void Free(ref IntPtr buffer)
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
                buffer = IntPtr.Zero;
            }
        }

        public static int bxDual_cmd_ofsStartFileTransf(byte[] ip, ushort port) { return 0; }

        public static int bxDual_cmd_ofsEndFileTransf(byte[] ip, ushort port) { return 0; }

        public static int bxDual_cmd_ofsWriteFile(byte[] ip, ushort port, string fileName, byte fileType, uint fileLen, byte overwrite, IntPtr fileAddre)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(ip) + ":" + port + " file " + fileName + " " + fileLen + " bytes");
            return 0;
        }

        public static int bxDual_cmd_uart_ofsStartFileTransf(byte[] com, byte baudRate) { return 0; }

        public static int bxDual_cmd_uart_ofsEndFileTransf(byte[] com, byte baudRate) { return 0; }

        public static int bxDual_cmd_uart_ofsWriteFile(byte[] com, byte baudRate, string fileName, byte fileType, uint fileLen, byte overwrite, IntPtr fileAddre)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(com) + " file " + fileName + " " + fileLen + " bytes");
            return 0;
        }

        public static int bxDual_dynamicArea_AddAreaTxtDetails_6G(byte[] ip, ushort port, E_ScreenColor_G56 color, byte areaID,
            ref EQareaHeader_G6 areaHeader, ref EQpageHeader_G6 pheader, IntPtr fontName, IntPtr str)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(ip) + ":" + port + " area " + areaID + " colour " + (int)color + ": " + gbk.GetString(CString(str)));
            return 0;
        }

        public static int bxDual_dynamicArea_AddAreaPic_6G(byte[] ip, ushort port, E_ScreenColor_G56 color, byte areaID, ushort x, ushort y,
            ushort width, ushort height, ref EQpageHeader_G6 pheader, IntPtr picPath)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(ip) + ":" + port + " area " + areaID + " colour " + (int)color + ": picture " + gbk.GetString(CString(picPath)));
            return 0;
        }

        public static int bxDual_dynamicArea_AddAreaPic_6G_Serial(byte[] com, byte baudRate, E_ScreenColor_G56 color, byte areaID, ushort x, ushort y,
            ushort width, ushort height, ref EQpageHeader_G6 pheader, IntPtr picPath)
        {
            Console.WriteLine("[BX-6E1XP] " + gbk.GetString(com) + " area " + areaID + " colour " + (int)color + ": picture " + gbk.GetString(CString(picPath)));
            return 0;
        }

        /// <summary>
        /// The bytes of a null-terminated string.
        /// </summary>
        private static byte[] CString(IntPtr str)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; Marshal.ReadByte(str, i) != 0; i++)
            {
                bytes.Add(Marshal.ReadByte(str, i));
            }
            return bytes.ToArray();
        }
    }
}

namespace LedBX6E1XP
{
    /// <summary>
    /// The name the driver's code gives the library from inside its own namespace.
    /// </summary>
    public class BX_DUALS_SDK : global::BX_DUALS_SDK.bx_dual_sdk
    {
    }
}
