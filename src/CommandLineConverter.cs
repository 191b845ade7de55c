/*
 * Turns a text file of scripted commands into C# call lines for CommLineIn. Awake reads each
 * source line, converts it and collects it in memory, then writes the collected lines to a second
 * file. Supported commands are rewritten by a fixed chain of string replacements. Every other line
 * becomes blank, so output line N still matches source line N.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

// NOTE: This Class is used to Convert commands distributed to us
// Here is how the process works: 
// 1. Replace Escape Quote "\"" with "\\\""
// 2. Replace ':&apos;' with '("'
// 3. Replace '&apos;\n'+' with '"); '
// 4. Replace ''' with 'mCommandLineIn.'
// 5. Omitted commands are AddPanel, DeletePanel, AddObjectCatalogue, AddJson, and LoadJsonFile
public class CommandLineConverter : MonoBehaviour
{

    /// <summary>
    /// Shared buffer between ConvertCommandLines and WriteToFile. It is never cleared, so
    /// converting twice appends a second copy of every line.
    /// </summary>
    List<string> commands = new List<string>();

    /// <summary>
    /// This function will call the functions to convert the source Command Lines into Unity Script Calls
    /// You must make sure WriteToFile() is commented out when writing the source Script
    /// You must make sure ConvertCommandLines() is commented out when wrtiting the Unity Script
    /// </summary>
    private void Awake()
    {
        // Order matters here: WriteToFile only writes what ConvertCommandLines has already added
        // to commands.
        ConvertCommandLines();
        WriteToFile();
    }

    /// <summary>
    /// This function does the character replacement of the source Script to Format them in Unity Logic
    /// </summary>
    /// <param name="line"></param>
    /// <returns></returns>
    string ConvertCommandLine(string line)
    {

        // 5. Only convert the supported commands, all others become empty lines
        if (line.Contains("RemoveCrane") ||
            line.Contains("AddSkybox") ||
            line.Contains("ChangeSunPosition") ||
            line.Contains("EditSettings") ||
            line.Contains("EditIncrement") ||
            line.Contains("SetViewMode") ||
            line.Contains("SelectObject") ||
            line.Contains("AddObject:") ||
            line.Contains("AddCrane") ||
            line.Contains("AddCraneLevel") ||
            line.Contains("CompleteComplexObject") ||
            line.Contains("SetCameraTarget") ||
            line.Contains("RequestNotification"))
        {

            // 1. Replace Escape Quote "\"" with "\\\""
            line = line.Replace("\"", "\\\"");

            // 2. Replace ':&apos;' with '("'
            line = line.Replace(":&apos;", "(\"");

            // 3. Replace '&apos;\n'+' with '"); '
            line = line.Replace("&apos;\\n'+", "\"); ");

            // 4. Replace ''' with 'mCommandLineIn.'
            line = line.Replace("'", "mCommandLineIn.");

            // Example: 'AddCrane:&apos;{"ID":1}&apos;\n'+ becomes
            // mCommandLineIn.AddCrane("{\"ID\":1}"); after the four steps. Step 1 must run first
            // so it escapes only the source's own quotes. Step 3 must run before step 4, because
            // step 4 rewrites every apostrophe, including the one in '+.
            return line;
        }

        // Returning a blank entry instead of skipping the line keeps the output aligned line for
        // line with the source.
        return "";

    }


    /// <summary>
    /// This function Reads a source Script and Converts it Serially to Unity Script
    /// </summary>
    /// <returns></returns>
    string ConvertCommandLines()
    {

        // Create Read Buffer
        StreamReader reader = new StreamReader("Assets/IXTELIX/Resources/commands.txt");

        // Read the file line by line and convert those lines to Unity Script
        while (!reader.EndOfStream)
        {

            // Grab the line and run it through the converter
            var line = reader.ReadLine();
            // Exactly one entry is added per source line, whether it is converted or blank.
            commands.Add(ConvertCommandLine(line));
        }

        // Close Reader
        reader.Close();

        return null;
    }

    /// <summary>
    /// This function writes the Converted Unity Script to a File
    /// </summary>
    void WriteToFile()
    {

        // Create Write Buffer for the Unity Script
        StreamWriter writer = new StreamWriter("Assets/IXTELIX/Resources/UnityCommands.txt");

        // Write line by line to the file
        foreach (var command in commands)
        {
            writer.WriteLine(command);

        }

        // Close Writer
        writer.Close();
    }
}
