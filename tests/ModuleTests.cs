/*
 * Checks two module services. SolutionProfileParser turns a solution profile into one entry per
 * module file. ModuleMetadataReflectionHelper reads the Module and ModuleDependency attributes
 * that Host.cs places on this test assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.SmartClient.Library;
using Microsoft.Practices.SmartClient.Library.Services;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class ModuleTests
    {
        [Fact]
        public void ParseGivesAnEntryPerModuleAndFileTypeAndPerDependent()
        {
            // Core has two dependent modules, Sales with a Core dependency and Stock with none;
            // Help has only a deployment file.
            string xml = "<SolutionProfile xmlns='http://www.deleastechnologies.com/ModuleList.xsd'><ModuleInfoGroup>" +
                "<ModuleInfo AssemblyFile='Core.dll' DeploymentFile='Core.zip' Type='Core.Module'><DependentModules>" +
                "<DependentModule Name='Sales' AssemblyFile='Sales.dll' DeploymentFile='Sales.zip'><Dependencies><Dependency>Core</Dependency></Dependencies></DependentModule>" +
                "<DependentModule Name='Stock' AssemblyFile='Stock.dll' DeploymentFile='Stock.zip' />" +
                "</DependentModules></ModuleInfo>" +
                "<ModuleInfo DeploymentFile='Help.zip' Type='Help.Module' />" +
                "</ModuleInfoGroup></SolutionProfile>";

            IModuleInfo[] infos = new SolutionProfileParser().Parse(xml);

            List<string> files = new List<string>();
            foreach (IModuleInfo info in infos) files.Add(info.FileName);
            // Every assembly file is listed before every deployment file, each group in document
            // order; Help has no AssemblyFile, so it appears once, last.
            Assert.Equal(new string[] { "Core.dll", "Sales.dll", "Stock.dll", "Core.zip", "Sales.zip", "Stock.zip", "Help.zip" }, files);
            // Deployment entries carry their module's assembly and type, and Help's entry has a
            // null Assembly.
            Assert.Equal("Core.dll", infos[3].Assembly);
            Assert.Equal("Core.Module", infos[3].ModuleType);
            Assert.Null(infos[6].Assembly);
            // Entries from DependentModule elements expose name, dependencies and assembly.
            // Stock's dependency list is empty rather than null, and Core's own entry is not a
            // DependentModuleInfo.
            IDependentModuleInfo sales = (IDependentModuleInfo)infos[4];
            Assert.Equal("Sales", sales.Name);
            Assert.Equal(new string[] { "Core" }, sales.Dependencies);
            Assert.Equal("Sales.dll", sales.Assembly);
            Assert.Empty(((IDependentModuleInfo)infos[2]).Dependencies);
            Assert.IsNotType<DependentModuleInfo>(infos[0]);
            // Without Stock's Name the profile fails schema validation, which surfaces as an
            // InvalidOperationException wrapping the XmlSchemaValidationException.
            InvalidOperationException refused = Assert.Throws<InvalidOperationException>(delegate { new SolutionProfileParser().Parse(xml.Replace("Name='Stock' ", "")); });
            Assert.IsType<XmlSchemaValidationException>(refused.InnerException);
        }

        [Fact]
        public void ModuleMetadataIsReadFromAnAssemblyOrItsFile()
        {
            string file = Path.GetFullPath(typeof(ModuleTests).Assembly.Location);

            Assert.Equal("TestModule", ModuleMetadataReflectionHelper.GetModuleName(typeof(ModuleTests).Assembly));
            Assert.Equal("TestModule", ModuleMetadataReflectionHelper.GetModuleName(file));
            // The SortedSet makes the check independent of the order in which the dependencies
            // come back.
            Assert.Equal(new string[] { "Core", "Data" }, new SortedSet<string>(ModuleMetadataReflectionHelper.GetModuleDependencies(file)));
            // The library's own assembly has no Module attribute. A missing file gives a null name
            // and no dependencies instead of an exception.
            Assert.Null(ModuleMetadataReflectionHelper.GetModuleName(typeof(IModuleInfo).Assembly));
            Assert.Null(ModuleMetadataReflectionHelper.GetModuleName(file + ".missing"));
            Assert.Empty(ModuleMetadataReflectionHelper.GetModuleDependencies(file + ".missing"));
        }
    }
}
