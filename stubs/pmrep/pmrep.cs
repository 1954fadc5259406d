// Stand-in for the repository's command-line client (pmrep): the commands frmObjectDialog runs
// (connect, listobjects, objectexport), served from a folder of export files. The folder is the
// appSetting RepositoryFolder (relative to this exe), or the variable PMREP_REPOSITORY_FOLDER.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Answers the connect, listobjects and objectexport commands from POWERMART export files in a
/// folder. connect checks that the repository name is in some file and records it in pmrep.cnx
/// beside the exe. The other two commands need that file, gather the named folder of that
/// repository from every file, then either print the distinct names of one object tag or write one
/// object with what it references. Any error prints its message to standard error and exits with 1;
/// success exits with 0.
/// </summary>
static class clsPmrep
{
    private static readonly string _exeFolder = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string _connectionFile = Path.Combine(_exeFolder, "pmrep.cnx");
    private static string[] _args;
    private static List<XElement> _repositories;

    static int Main(string[] args)
    {
        _args = args;
        try
        {
            string command = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
            if (command == "connect")
            {
                string repository = Arg("-r");
                // -d, -n and -x only have to be present; their values are never read, so no login
                // is checked, unlike the real connect, which signs the user in to the domain with
                // them.
                Arg("-d"); Arg("-n"); Arg("-x");
                if (!Repositories().Any(r => Same((string)r.Attribute("NAME"), repository)))
                {
                    throw new Exception(string.Format("Repository {0} not found.", repository));
                }
                File.WriteAllText(_connectionFile, repository);
                Console.WriteLine("connect completed successfully.");
                return 0;
            }
            if (command != "listobjects" && command != "objectexport")
            {
                throw new Exception(string.Format("Unknown command {0}.", command));
            }
            if (!File.Exists(_connectionFile))
            {
                throw new Exception("Not connected: run connect first.");
            }
            string tag = Arg("-o").ToUpperInvariant();
            string folder = Arg("-f");
            _repositories = Repositories().Where(r => Same((string)r.Attribute("NAME"), File.ReadAllText(_connectionFile))).ToList();
            List<XElement> folders = Folders(folder);
            if (folders.Count == 0)
            {
                throw new Exception(string.Format("Folder {0} not found.", folder));
            }
            List<XElement> objects = folders.Elements().ToList();
            if (command == "listobjects")
            {
                foreach (string name in objects.Where(o => o.Name == tag).Select(o => (string)o.Attribute("NAME")).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    Console.WriteLine(name);
                }
                return 0;
            }
            string objectName = Arg("-n");
            XElement obj = Find(objects, new[] { tag }, objectName);
            if (obj == null)
            {
                throw new Exception(string.Format("Object {0} of type {1} not found in folder {2}.", objectName, Arg("-o"), folder));
            }
            List<XElement> export = new List<XElement>();
            AddWithDependencies(obj, objects, export);
            Write(export, Arg("-u"));
            Console.WriteLine("objectexport completed successfully.");
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    private static string Arg(string option)
    {
        int i = Array.IndexOf(_args, option);
        if (i < 0 || i + 1 >= _args.Length)
        {
            throw new Exception(string.Format("Missing option {0}.", option));
        }
        return _args[i + 1];
    }

    private static bool Same(string a, string b)
    {
        return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    // The REPOSITORY elements of every export file in the repository folder.
    private static IEnumerable<XElement> Repositories()
    {
        string folder = Environment.GetEnvironmentVariable("PMREP_REPOSITORY_FOLDER") ?? ConfigurationManager.AppSettings["RepositoryFolder"];
        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, IgnoreWhitespace = true };
        foreach (string file in Directory.GetFiles(Path.Combine(_exeFolder, folder), "*.xml"))
        {
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                XElement root = XElement.Load(reader);
                if (root.Name != "POWERMART") { continue; }
                foreach (XElement repository in root.Elements("REPOSITORY")) { yield return repository; }
            }
        }
    }

    // The FOLDER elements of that name in the connected repository, from every file.
    private static List<XElement> Folders(string name)
    {
        return _repositories.Elements("FOLDER").Where(f => Same((string)f.Attribute("NAME"), name)).ToList();
    }

    private static XElement Find(List<XElement> objects, IEnumerable<string> tags, string name)
    {
        return objects.FirstOrDefault(o => tags.Contains(o.Name.LocalName) && Same((string)o.Attribute("NAME"), name));
    }

    // Adds what the object names (depth first, so dependencies come first), then the object.
    private static void AddWithDependencies(XElement obj, List<XElement> objects, List<XElement> export)
    {
        if (export.Contains(obj)) { return; }
        export.Add(obj);
        foreach (XElement e in obj.DescendantsAndSelf())
        {
            foreach (XAttribute a in e.Attributes())
            {
                string tags = null;
                if (e.Name == "INSTANCE" && a.Name == "TRANSFORMATION_NAME")
                {
                    string type = (string)e.Attribute("TYPE");
                    tags = type == "SOURCE" || type == "TARGET" ? type : "TRANSFORMATION MAPPLET";
                }
                else if (a.Name == "MAPPINGNAME") { tags = "MAPPING"; }
                else if (a.Name == "TASKNAME") { tags = "SESSION TASK WORKLET"; }
                else if (a.Name == "REFOBJECTNAME" && e.Name != "SHORTCUT") { tags = "CONFIG TASK"; }
                XElement dependency = tags == null ? null : Find(objects, (tags + " SHORTCUT").Split(' '), a.Value);
                if (dependency != null) { AddWithDependencies(dependency, objects, export); }
                // the object a shortcut references, from its own folder
                if (e.Name == "SHORTCUT" && a.Name == "REFOBJECTNAME")
                {
                    List<XElement> folderObjects = Folders((string)e.Attribute("FOLDERNAME")).Elements().ToList();
                    dependency = Find(folderObjects, new[] { (string)e.Attribute("OBJECTTYPE") }, a.Value);
                    if (dependency != null) { AddWithDependencies(dependency, folderObjects, export); }
                }
                // user-defined functions called from expressions, of whatever element they are
                foreach (Match m in Regex.Matches(a.Value, @":UDF\.(\w+)", RegexOptions.IgnoreCase))
                {
                    dependency = objects.FirstOrDefault(o => Same((string)o.Attribute("NAME"), m.Groups[1].Value));
                    if (dependency != null) { AddWithDependencies(dependency, objects, export); }
                }
            }
        }
        export.Remove(obj);
        export.Add(obj);
    }

    // One FOLDER element for each folder of the exported objects, in the order they come.
    private static void Write(List<XElement> export, string file)
    {
        XElement repository = export[0].Parent.Parent;
        XElement powermart = new XElement(repository.Parent.Name, repository.Parent.Attributes(),
            new XElement(repository.Name, repository.Attributes(), export.GroupBy(o => ((string)o.Parent.Attribute("NAME")).ToUpperInvariant())
                .Select(g => new XElement("FOLDER", g.First().Parent.Attributes(), g))));
        powermart.SetAttributeValue("CREATION_DATE", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        XmlWriterSettings settings = new XmlWriterSettings { Encoding = Encoding.GetEncoding(1252), Indent = true };
        using (XmlWriter writer = XmlWriter.Create(file, settings))
        {
            new XDocument(new XDocumentType("POWERMART", null, "powrmart.dtd", null), powermart).Save(writer);
        }
    }
}
