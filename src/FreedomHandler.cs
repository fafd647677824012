/*
 * Finds removable drives whose volume labels mark them as FRDM boards, loads a list of firmware
 * files from an XML file, and programs a chosen board by copying a firmware file onto its drive.
 * The constructor fills a map from every DeviceType name to its value before calling setupHandler,
 * because both setupHandler and getBoards look names up in that map. ProgramBoard reads the
 * drive's LASTSTAT.TXT status file right after the copy and again after the user replugs the
 * board, and decides the result from it. Most outcomes are also shown to the user in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace MeldaRio
{
    public class FreedomHandler
    {
        /// <summary>
        /// Returned by ProgramBoard; each failure value matches one early exit there, and
        /// USER_CANCELED means the confirmation dialog was cancelled.
        /// </summary>
        public enum ProgramResult
        {
            SUCCESS,
            FAILURE_UNKNOWN,
            FAILURE_BAD_Firmware,
            FAILURE_NO_Firmware,
            FAILURE_NO_STATUS_FILE,
            FAILURE_NO_DRIVE_AT_LETTER,
            USER_CANCELED
        }
        public enum HandleResult
        {
            SUCCESS,
            NONE_FOUND,
            USER_CANCELED,
            DONT_ASK_CANCEL,
            FAILURE
        };
        /// <summary>
        /// Member names double as lookup keys: getBoards matches drive volume labels against them
        /// after replacing '-' with '_', and the firmware XML's RequiredDevice text is matched
        /// against them unchanged.
        /// </summary>
        public enum DeviceType
        {
            FRDM_KL25Z,
            FRDM_KL26Z,
            FRDM_K20D50M,
            BOOTLOADER,
            Any_FRDM
        };
        /// <summary>
        /// Maps each DeviceType name string, such as "FRDM_KL25Z", to its value; filled once in the
        /// constructor.
        /// </summary>
        public Dictionary<string, DeviceType> deviceTypeNameDict;
        public List<Device> devices = new List<Device>();
        public Device selectedDevice = new Device();
        public List<FirmwareFileInfo> FirmwareList = new List<FirmwareFileInfo>();  
        public struct Device
        {
            public string driveLetter;
            public string Display { get; set; }
            public DeviceType type;
        }

        public struct FirmwareFileInfo
        {
            public string name;
            public string path;
            public string display { get; set; }
            public DeviceType requiredDevice;
        }
        public FreedomHandler(string pathToFirmwareXML)
        {

            deviceTypeNameDict = new Dictionary<string, DeviceType>();

            // Enum.GetValues yields each member once, so Add never meets a duplicate key.
            foreach (DeviceType type in Enum.GetValues(typeof(DeviceType)))
            {
                deviceTypeNameDict.Add(Enum.GetName(typeof(DeviceType), type), type);
            }
            setupHandler(pathToFirmwareXML);
        }
        /// <summary>
        /// Reads the firmware XML and appends one FirmwareFileInfo per child of the document's
        /// second top-level node, which is the root element when the file starts with an XML
        /// declaration. A missing file shows a message and leaves FirmwareList as it was; calling
        /// this again appends the same entries a second time.
        /// </summary>
        public void setupHandler(string pathToFirmwareXML)
        {
            XmlDocument xmlFirmwareList = new XmlDocument();
            if(!File.Exists(pathToFirmwareXML))
            {
                MessageBox.Show("No XML firmware list found, firmware list not loaded.");
                return;
            }
            xmlFirmwareList.Load(pathToFirmwareXML);
            foreach (XmlNode deviceNode in xmlFirmwareList.ChildNodes[1])
            {
                FirmwareFileInfo tempFirmwareFinfo = new FirmwareFileInfo();
                // Default kept when the entry has no RequiredDevice element or its text names no
                // DeviceType member.
                tempFirmwareFinfo.requiredDevice = DeviceType.Any_FRDM;
                foreach(XmlNode deviceChild in deviceNode.ChildNodes)
                {
                    switch (deviceChild.Name)
                    {
                        case "Name":
                            tempFirmwareFinfo.name = deviceChild.InnerText.Trim();
                            break;
                        case "Path":
                            // Relative paths are resolved against the application's base
                            // directory; Path.Combine keeps an absolute path from the XML as it
                            // is.
                            tempFirmwareFinfo.path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, deviceChild.InnerText.Trim());
                            break;
                        case "RequiredDevice":
                            DeviceType requiredDevice;
                            if (deviceTypeNameDict.TryGetValue(deviceChild.InnerText.Trim(), out requiredDevice))
                                tempFirmwareFinfo.requiredDevice = requiredDevice;
                            break;
                    }
                }
                // For example, name "Test" with no recognized device gives "Test - Any_FRDM".
                tempFirmwareFinfo.display = tempFirmwareFinfo.name + " - " + Enum.GetName(typeof(DeviceType), tempFirmwareFinfo.requiredDevice);
                FirmwareList.Add(tempFirmwareFinfo);
            }
        }
        /// <summary>
        /// Returns one Device per ready removable drive whose volume label identifies a board;
        /// other drives are skipped. A label "FRDM-KL25Z" becomes "FRDM_KL25Z", matches that type
        /// exactly and gives a Display such as "E:\ FRDM-KL25Z"; a label that matches no member but
        /// contains "FRDM" is listed as Any_FRDM.
        /// </summary>
        public List<Device> getBoards()
        {
            List<DriveInfo> connectedDrives = new List<DriveInfo>();
            List<Device> boardsFound = new List<Device>();
            connectedDrives.AddRange(DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable));
            Device localHolder;
            foreach (DriveInfo drive in connectedDrives)
            {
                localHolder = new Device();
                if (deviceTypeNameDict.TryGetValue(drive.VolumeLabel.Replace('-', '_'), out localHolder.type))
                {
                    localHolder.driveLetter = drive.Name;
                    localHolder.Display = localHolder.driveLetter + " " + drive.VolumeLabel;
                    boardsFound.Add(localHolder);
                }
                else if (drive.VolumeLabel.Contains("FRDM"))
                {
                    localHolder.driveLetter = drive.Name;
                    localHolder.type = DeviceType.Any_FRDM;
                    // Unlike the exact-match case, no space separates drive name and label here,
                    // giving for example "E:\FRDM-X".
                    localHolder.Display = localHolder.driveLetter + (drive.VolumeLabel);
                    boardsFound.Add(localHolder);
                }
            }
            return boardsFound;
        }
        /// <summary>
        /// Asks for confirmation, copies the firmware file with overwrite to the root of
        /// boardDriveLetter under its own file name, then judges the result from LASTSTAT.TXT. Any
        /// exception from the file operations is shown to the user and returned as FAILURE_UNKNOWN.
        /// </summary>
        public ProgramResult ProgramBoard(string boardDriveLetter, FirmwareFileInfo FirmwareInfo)
        {
            DialogResult confirmProgramDialog = MessageBox.Show("The program will now attempt to reprogram the FRDM board with the " + FirmwareInfo.name + ", are you sure you want to continue?","Reprogram confirmation", MessageBoxButtons.OKCancel);
            if(confirmProgramDialog == DialogResult.Cancel)
            {
                return ProgramResult.USER_CANCELED;
            }
            try
            {
                if(Directory.Exists(boardDriveLetter))
                {
                    if(File.Exists(FirmwareInfo.path))
                    {
                        File.Copy(FirmwareInfo.path, Path.Combine(boardDriveLetter, Path.GetFileName(FirmwareInfo.path)), true);
                        // If a status file is already on the drive right after the copy, its first
                        // line must read "Completed."; without a status file at this point the
                        // check is skipped.
                        if(File.Exists(Path.Combine(boardDriveLetter, "LASTSTAT.TXT")))
                        {
                            using (StreamReader LASTSTAT = new StreamReader(Path.Combine(boardDriveLetter, "LASTSTAT.TXT")))
                            {
                                if(LASTSTAT.ReadLine().Trim() != "Completed.")
                                {
                                    LASTSTAT.Close();
                                    MessageBox.Show("Board was not programmed, Firmaware file may be invalid, please try again");
                                    return ProgramResult.FAILURE_BAD_Firmware;
                                }
                                LASTSTAT.Close();
                            }
                        }
                        // Shows the replug prompt again after each OK for as long as the copied
                        // file is still visible on the drive.
                        while(File.Exists(Path.Combine(boardDriveLetter, Path.GetFileName(FirmwareInfo.path))))
                        {
                            MessageBox.Show("Please unplug the board, plug it back in, and then click OK");
                        }
                        // After replugging, the status file must exist and its first line must
                        // read "Ready." for SUCCESS; a missing file gives FAILURE_NO_STATUS_FILE
                        // and any other first line gives FAILURE_UNKNOWN.
                        if(File.Exists(Path.Combine(boardDriveLetter, "LASTSTAT.TXT")))
                        {
                            using (StreamReader LASTSTAT = new StreamReader(Path.Combine(boardDriveLetter, "LASTSTAT.TXT")))
                            {
                                if(LASTSTAT.ReadLine().Trim() != "Ready.")
                                {
                                    LASTSTAT.Close();
                                    MessageBox.Show("Firmware programming has failed, board not ready");
                                    return ProgramResult.FAILURE_UNKNOWN;
                                }
                                LASTSTAT.Close();
                            }
                            MessageBox.Show("Programming Successful");
                            return ProgramResult.SUCCESS;
                        }
                        else
                        {
                            MessageBox.Show("Firmware programming has failed, board not ready");
                            return ProgramResult.FAILURE_NO_STATUS_FILE;
                        }

                    }
                    else
                    {
                        MessageBox.Show("No file at specified Firmware path");
                        return ProgramResult.FAILURE_NO_Firmware;
                    }             
                }
                else
                {
                    MessageBox.Show("No Drive at specified letter");
                    return ProgramResult.FAILURE_NO_DRIVE_AT_LETTER;
                }
            }
            catch(Exception error)
            {
                MessageBox.Show(error.Message);
                return ProgramResult.FAILURE_UNKNOWN;
            }
        }      
    }
}
