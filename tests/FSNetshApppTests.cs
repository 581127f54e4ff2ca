/*
 * Runs the built FSNetshAppp.exe under mono with show, add, del and calculate arguments, and
 * compares its standard output with expected texts, often character for character. Where the tool
 * changes addresses, the adapter's real state is checked with ip. The tests share adapter v1, so
 * the add and delete test flushes it first.
 */
using System;
using System.IO;
using Xunit;

namespace Toolkit.Tests
{
    /// <summary>Runs the built tool as its users do, on v1 of the tests' own network namespace.</summary>
    public class FSNetshApppTests
    {
        private static string Tool(string arguments)
        {
            return Package.Run("mono", Path.Combine(AppContext.BaseDirectory, "FSNetshAppp.exe") + " " + arguments);
        }

        [Fact]
        public void ShowListsTheAdaptersThatAreUp()
        {
            // The expected MAC is read from sysfs and upper-cased to match the form the tool
            // prints.
            string mac = File.ReadAllText("/sys/class/net/v1/address").Trim().ToUpper();
            Assert.Contains("{\"adapter_name\": \"v1\", \"mac\": \"" + mac + "\", \"ipv4s\": \"\"", Tool("show"));
            Assert.Contains("\"adapter_name\": \"v0\"", Tool("show"));
            Assert.DoesNotContain("\"v0\"", Tool("show v1"));
        }

        [Fact]
        public void ShowPassesOverAnAdapterWithNoMac()
        {
            // The tunnel has no hardware address, and show must still go on to list v1.
            using (new Package.Tunnel("tn1", "10.9.7.1/24"))
            {
                Assert.Contains("\"adapter_name\": \"v1\"", Tool("show"));
            }
        }

        [Fact]
        public void AddAndDeleteChangeTheAdapterOnce()
        {
            Package.Run("ip", "addr flush dev v1");
            // The exact output is compared, trailing newline included.
            Assert.Equal("adding sucess: 10.9.8.7/255.255.255.0.\n", Tool("add v1 10.9.8.7 255.255.255.0"));
            // /24 in ip's listing is the prefix form of 255.255.255.0.
            Assert.Contains("inet 10.9.8.7/24", Package.Run("ip", "-4 addr show dev v1"));
            Assert.Contains("\"ipv4s\": \"10.9.8.7/255.255.255.0\"", Tool("show v1"));
            // Adding an address that is already there reports success with "already exists"
            // instead of failing.
            Assert.Equal("adding sucess: 10.9.8.7/255.255.255.0 already exists.\n", Tool("add v1 10.9.8.7 255.255.255.0"));
            Assert.Equal("adding failed, code 66: 10.9.8.8/255.0.255.0.\n", Tool("add v1 10.9.8.8 255.0.255.0").Split(new[] { "mo result" }, StringSplitOptions.None)[0]);

            Assert.Equal("deleting sucess: 10.9.8.7/255.255.255.0.\n", Tool("del v1 10.9.8.7 255.255.255.0"));
            Assert.DoesNotContain("10.9.8.7", Package.Run("ip", "-4 addr show dev v1"));
            Assert.Equal("deleting sucess: 10.9.8.7/255.255.255.0 already not exists.\n", Tool("del v1 10.9.8.7 255.255.255.0"));
        }

        [Fact]
        public void UnknownAdaptersAndWrongArgumentsAreRefused()
        {
            Assert.Equal("adding failed, v9 not found: 10.9.8.7/255.255.255.0.\n", Tool("add v9 10.9.8.7 255.255.255.0"));
            Assert.Equal("deleting failed, v9 not found: 10.9.8.7/255.255.255.0.\n", Tool("del v9 10.9.8.7 255.255.255.0"));
            Assert.Equal("adding failed, args error: add v1 10.9.8.7.\n", Tool("add v1 10.9.8.7"));
            Assert.Equal("deleting failed, args error: del v1.\n", Tool("del v1"));
        }

        [Fact]
        public void CalculateGivesTheNetwork()
        {
            Assert.Equal("{\"ip\": \"172.28.15.130\", \"mask\": \"255.255.240.0\", \"network\": \"172.28.0.0\"}\n", Tool("calculate 172.28.15.130 255.255.240.0"));
            Assert.Equal("{\"ip\": \"fc00:ac1c:ffff::f01\", \"mask\": \"35\", \"network\": \"fc00:ac1c:e000::\"}\n", Tool("calculate fc00:ac1c:ffff::f01 35"));
        }

        [Fact]
        public void CalculateRefusesOtherArgumentCounts()
        {
            Assert.Equal("calculating failed, args error: calculate 172.28.15.130.\n", Tool("calculate 172.28.15.130"));
            // A host name where an address is expected makes the tool print the caught exception's
            // message instead of JSON.
            Assert.StartsWith("exp.Message: ", Tool("calculate host 255.0.0.0"));
        }
    }
}
