// Stand-in for XceedZipLib (the Xceed Zip COM component): password zips on the DotNetZip package.
// Error codes the callers test: 518 (a file to zip is missing or cannot be read now: cThreadProcess
// retries) and 527 (wrong password on unzip: cVerifySign). License always refuses: it is a licence call.
using System;
using System.IO;
using Ionic.Zip;

namespace XceedZipLib
{
    public enum xcdError
    {
        xerSuccess = 0,
        /// <summary>The zip file cannot be opened, read or written.</summary>
        xerZipFileError = 500,
        /// <summary>A file of FilesToProcess is missing or cannot be read (yet): worth a retry.</summary>
        xerFilesNotReady = 518,
        /// <summary>The password does not open the zipped files.</summary>
        xerWrongPassword = 527
    }

    public enum xcdValueType
    {
        xvtError = 0
    }

    public enum xcdCompressionLevel
    {
        xclHigh = 9
    }

    /// <summary>Required file attributes (the callers only give the default: none).</summary>
    public enum xcdFileAttributes
    {
    }

    /// <summary>Extra zip headers (the callers only give the default: none; kept and ignored).</summary>
    public enum xcdExtraHeader
    {
    }

    public class XceedZip
    {
        public string ZipFilename { get; set; } = "";

        /// <summary>Files to zip, separated by '|'.</summary>
        public string FilesToProcess { get; set; } = "";

        public string UnzipToFolder { get; set; } = "";

        public string EncryptionPassword { get; set; } = "";

        public bool PreservePaths { get; set; } = true;

        public xcdCompressionLevel CompressionLevel { get; set; } = xcdCompressionLevel.xclHigh;

        public bool DeleteZippedFiles { get; set; }

        /// <summary>Zip files that other programs hold open (read with sharing); otherwise they must be free.</summary>
        public bool ZipOpenedFiles { get; set; }

        public xcdFileAttributes RequiredFileAttributes { get; set; }

        public xcdExtraHeader ExtraHeaders { get; set; }

        public bool UseTempFile { get; set; } = true;

        /// <summary>Licence call: there is no licence here, so it always refuses.</summary>
        public bool License(string sLicense)
        {
            return false;
        }

        /// <summary>Adds FilesToProcess to ZipFilename (created, or updated when it exists),
        /// encrypted with EncryptionPassword when one is set.</summary>
        public xcdError Zip()
        {
            string[] l_arrFiles = FilesToProcess.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (l_arrFiles.Length == 0)
                    return xcdError.xerFilesNotReady;
                foreach (string l_sFile in l_arrFiles)
                {
                    using (new FileStream(l_sFile.Trim(), FileMode.Open, FileAccess.Read, ZipOpenedFiles ? FileShare.ReadWrite : FileShare.Read))
                    {
                    }
                }
            }
            catch (IOException)
            {
                return xcdError.xerFilesNotReady;
            }
            catch (UnauthorizedAccessException)
            {
                return xcdError.xerFilesNotReady;
            }
            try
            {
                using (ZipFile l_objZip = File.Exists(ZipFilename) ? ZipFile.Read(ZipFilename) : new ZipFile())
                {
                    l_objZip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    if (!string.IsNullOrEmpty(EncryptionPassword))
                        l_objZip.Password = EncryptionPassword;
                    foreach (string l_sFile in l_arrFiles)
                    {
                        if (PreservePaths)
                            l_objZip.UpdateFile(l_sFile.Trim());
                        else
                            l_objZip.UpdateFile(l_sFile.Trim(), "");
                    }
                    l_objZip.Save(ZipFilename);
                }
                if (DeleteZippedFiles)
                {
                    foreach (string l_sFile in l_arrFiles)
                        File.Delete(l_sFile.Trim());
                }
                return xcdError.xerSuccess;
            }
            catch (IOException)
            {
                return xcdError.xerFilesNotReady;
            }
            catch (Exception)
            {
                return xcdError.xerZipFileError;
            }
        }

        /// <summary>Extracts every file of ZipFilename into UnzipToFolder (flat unless PreservePaths).</summary>
        public xcdError Unzip()
        {
            try
            {
                using (ZipFile l_objZip = ZipFile.Read(ZipFilename))
                {
                    foreach (ZipEntry l_objEntry in l_objZip)
                    {
                        if (l_objEntry.IsDirectory)
                            continue;
                        string l_sName = PreservePaths ? l_objEntry.FileName : l_objEntry.FileName.Substring(l_objEntry.FileName.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                        string l_sTarget = Path.Combine(UnzipToFolder, l_sName);
                        Directory.CreateDirectory(Path.GetDirectoryName(l_sTarget));
                        try
                        {
                            using (FileStream l_fsOut = new FileStream(l_sTarget, FileMode.Create, FileAccess.Write))
                                l_objEntry.ExtractWithPassword(l_fsOut, EncryptionPassword);
                        }
                        catch (Exception l_objEx)
                        {
                            File.Delete(l_sTarget);
                            if (l_objEx is BadPasswordException || (l_objEx is BadCrcException && l_objEntry.UsesEncryption))
                                return xcdError.xerWrongPassword;
                            throw;
                        }
                    }
                }
                return xcdError.xerSuccess;
            }
            catch (Exception)
            {
                return xcdError.xerZipFileError;
            }
        }

        public string GetErrorDescription(xcdValueType xType, int lValue)
        {
            switch ((xcdError)lValue)
            {
                case xcdError.xerSuccess: return "Success.";
                case xcdError.xerFilesNotReady: return "A file to zip is missing or cannot be read.";
                case xcdError.xerWrongPassword: return "The password does not open the zipped files.";
                case xcdError.xerZipFileError: return "The zip file cannot be opened, read or written.";
                default: return "Error " + lValue + ".";
            }
        }
    }
}
