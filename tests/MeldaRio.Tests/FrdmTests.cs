/*
 * Exercises the Freedom-board page against a Python stub that serves a temp folder as the board's
 * drive and records what is written to it. The one test writes a firmware file and a firmware
 * list, and swaps in a FreedomHandler built from that list. It then drives the form's buttons
 * through Ui, whose queued answers are taken in order by the dialogs the clicks open. It checks
 * the list filtering, programming through the "other" board and firmware choices, the confirmation
 * that names the list entry, and the results of calling ProgramBoard directly. It ends with the
 * form refusing to program without a device or firmware.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeldaRio.Tests
{
    /// <summary>Firmware list and board programming, on the stand-in drive of stubs/frdm-drive.</summary>
    public class FrdmTests
    {
        /// <summary>
        /// Scratch folder shared by the stub and the test; each run rewrites the files it needs in
        /// it.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "meldario-frdm");
        /// <summary>
        /// Folder that the stub serves as the board's drive and that the test later uses as the
        /// device's drive letter.
        /// </summary>
        static readonly string Drive = Path.Combine(Folder, "FRDM-KL25Z");
        /// <summary>
        /// File where the stub leaves the bytes written to the drive; the test compares it with the
        /// firmware it sent.
        /// </summary>
        static readonly string Flashed = Path.Combine(Folder, "flashed.bin");

        /// <summary>
        /// Writes a three-entry firmware list into Folder and returns its path. Only the first
        /// entry points at the real firmware file; the other two exist to check which entries a
        /// KL25Z board is offered.
        /// </summary>
        static string FirmwareList(string firmware)
        {
            string list = Path.Combine(Folder, "FirmwareFileList.xml");
            File.WriteAllText(list, "<?xml version=\"1.0\"?>\n<FirmwareFiles>\n" +
                "<Firmware><Name>KL25Z demo</Name><Path>" + firmware + "</Path><RequiredDevice>FRDM_KL25Z</RequiredDevice></Firmware>\n" +
                "<Firmware><Name>K20 demo</Name><Path>k20.bin</Path><RequiredDevice>FRDM_K20D50M</RequiredDevice></Firmware>\n" +
                "<Firmware><Name>K22 demo</Name><Path>k22.bin</Path><RequiredDevice>FRDM-K22F</RequiredDevice></Firmware>\n" + // no such type: any board
                "</FirmwareFiles>\n");
            return list;
        }

        /// <summary>
        /// Steps share state: the stub stays up and the form keeps its handler and selections from
        /// one step to the next, so their order matters.
        /// </summary>
        [Fact]
        public void TheChosenBoardIsProgrammedWithTheFirmwareForItsType()
        {
            Directory.CreateDirectory(Folder);
            string firmware = Path.Combine(Folder, "kl25z.bin");
            File.WriteAllBytes(firmware, new byte[] { 1, 2, 3, 0x7E, 5 });
            // Removes any flashed.bin from an earlier run, so the later byte comparison can only
            // pass on what this run wrote.
            File.Delete(Flashed);
            var drive = Process.Start(new ProcessStartInfo("python3", Board.RepoPath("stubs/frdm-drive/frdm_drive.py") + " " + Drive + " " + Flashed) { UseShellExecute = false });
            var form = Ui.Start();
            try
            {
                // GetLogicalDrives returns mount points under Mono, so the wait ends once the
                // stub's drive is mounted.
                Ui.WaitFor(() => Array.IndexOf(Directory.GetLogicalDrives(), Drive) >= 0, "the drive");
                // Replaces the form's handler so its firmware list comes from the file written
                // above instead of the program's own.
                Ui.SetField(form, "freedomHandler", new FreedomHandler(FirmwareList(firmware)));
                var boards = Ui.Get<ListBox>(form, "foundFrdmListBox");
                boards.Items.Add(new FreedomHandler.Device { driveLetter = Drive, type = FreedomHandler.DeviceType.FRDM_KL25Z, Display = "KL25Z" });
                boards.SelectedIndex = 0;
                var firmwareList = Ui.Get<ListBox>(form, "firmwareListBox");
                // Entries show as "name - type". The K20 entry is left out for a KL25Z board,
                // while the entry with the unknown type is kept as Any_FRDM.
                Assert.Equal(new[] { "KL25Z demo - FRDM_KL25Z", "K22 demo - Any_FRDM" }, firmwareList.Items.Cast<object>().Select(firmwareList.GetItemText));

                // Mono lists no removable drive: the board is chosen as another board
                Ui.Answer(Drive, DialogResult.Yes);
                // Takes the queued Drive path in the folder dialog, then Yes in the message box
                // that asks for confirmation.
                Ui.Click(form, "chooseOtherFrdmButton");
                Assert.Contains("Unable to confirm that selected drive is a Freedom board, continue?", Ui.Shown);
                Assert.StartsWith(Drive, Ui.Get<TextBox>(form, "otherFrdmSelectedTextBox").Text);
                Ui.Answer(firmware);
                Ui.Click(form, "chooseOtherFirmButton");
                // Only the file name is shown, not the full path the dialog returned.
                Assert.Equal("kl25z.bin", Ui.Get<TextBox>(form, "otherFirmSelectedTextBox").Text);
                Ui.Click(form, "programFrdmButton");
                Assert.Contains("Programming Successful", Ui.Shown);
                // The stub's record of the write must match the firmware byte for byte.
                Assert.Equal(File.ReadAllBytes(firmware), File.ReadAllBytes(Flashed));

                // after Clear Other Firmware the list's selected entry is programmed
                Ui.Answer(Flashed);
                Ui.Click(form, "chooseOtherFirmButton");
                Ui.Click(form, "clearOtherFirmButton");
                // Cancel declines the confirmation, so the board is not programmed again; the test
                // only checks which firmware the question names.
                Ui.Answer(DialogResult.Cancel);
                Ui.Click(form, "programFrdmButton");
                Assert.Contains("The program will now attempt to reprogram the FRDM board with the KL25Z demo, are you sure you want to continue?", Ui.Shown);

                // Calls the handler directly with a path that does not exist, to get the return
                // value a click would hide.
                Assert.Equal(FreedomHandler.ProgramResult.FAILURE_NO_Firmware, Ui.Get<FreedomHandler>(form, "freedomHandler").ProgramBoard(Drive,
                    new FreedomHandler.FirmwareFileInfo { name = "missing", path = Path.Combine(Folder, "missing.bin") }));
                Assert.Contains("No file at specified Firmware path", Ui.Shown);
                // an empty status file fails the programming, and is not left open
                string emptyStatus = Path.Combine(Folder, "empty", "LASTSTAT.TXT");
                // A folder holding only an empty LASTSTAT.TXT stands in as the drive for this
                // call.
                Directory.CreateDirectory(Path.GetDirectoryName(emptyStatus));
                File.WriteAllText(emptyStatus, "");
                Assert.Equal(FreedomHandler.ProgramResult.FAILURE_UNKNOWN, Ui.Get<FreedomHandler>(form, "freedomHandler").ProgramBoard(Path.GetDirectoryName(emptyStatus),
                    new FreedomHandler.FirmwareFileInfo { name = "KL25Z demo", path = firmware }));
                // Lists the process's open descriptors under /proc, so this check works only on
                // Linux; ls -l shows each descriptor's target path.
                var openFiles = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
                Assert.DoesNotContain(emptyStatus, openFiles.StandardOutput.ReadToEnd());

                // A blank Device stands in for no selection, while the firmware from the list
                // stays chosen.
                Ui.SetField(form, "selectedDevice", new FreedomHandler.Device());
                Ui.Click(form, "programFrdmButton");
                Assert.Contains("You must select a device before programming", Ui.Shown);
                // Device and firmware are both blank now. Shown only collects messages, so the
                // firmware message appears only if that check comes before the device check.
                Ui.SetField(form, "selectedFirmware", new FreedomHandler.FirmwareFileInfo());
                Ui.Click(form, "programFrdmButton");
                Assert.Contains("You must select a Firmware file before programming", Ui.Shown);
            }
            finally
            {
                Ui.Close(form);
                // Stops the stub with the kill command, then waits for it to exit so the next run
                // starts without it.
                Process.Start("kill", drive.Id.ToString()).WaitForExit();
                drive.WaitForExit();
            }
        }
    }
}
