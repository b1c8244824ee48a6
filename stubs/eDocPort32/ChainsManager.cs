// Stand-in for the printer host's chains manager (see Port.cs). A printer's chains are kept in its
// folder: chains.txt has a line per chain (name, description, then its plugins, tab-separated),
// currentChain.txt the name of the current chain.
using System.Collections.Generic;
using System.IO;

namespace eDocPort32
{
    public class ChainsManager
    {
        private readonly string folder;
        private List<List<string>> chains = new List<List<string>>();

        public string currentChain = "";

        internal ChainsManager(string folder)
        {
            this.folder = folder;
        }

        private string ChainsFile { get { return Path.Combine(folder, "chains.txt"); } }

        private string CurrentFile { get { return Path.Combine(folder, "currentChain.txt"); } }

        public void ReadSettings()
        {
            chains = new List<List<string>>();
            if ( File.Exists(ChainsFile) )
            {
                foreach ( string line in File.ReadAllLines(ChainsFile) )
                {
                    if ( line.Trim() != "" )
                        chains.Add(new List<string>(line.Split('\t')));
                }
            }
            currentChain = File.Exists(CurrentFile) ? File.ReadAllText(CurrentFile).Trim() : "";
        }

        public void WriteSettings()
        {
            List<string> lines = new List<string>();
            foreach ( List<string> chain in chains )
                lines.Add(string.Join("\t", chain));
            File.WriteAllLines(ChainsFile, lines.ToArray());
            File.WriteAllText(CurrentFile, currentChain);
        }

        public short GetChainsCount()
        {
            return (short)chains.Count;
        }

        public string GetChainName(short index)
        {
            return chains[index][0];
        }

        private List<string> Find(string chainName)
        {
            foreach ( List<string> chain in chains )
            {
                if ( chain[0] == chainName ) return chain;
            }
            return null;
        }

        /// <summary>
        /// The plugins of the chain, in order; none for a chain that does not exist.
        /// </summary>
        public string[] GetChainPlugins(string chainName)
        {
            List<string> chain = Find(chainName);
            return chain == null ? new string[0] : chain.GetRange(2, chain.Count - 2).ToArray();
        }

        public void CreateChain(string chainName, string description)
        {
            if ( Find(chainName) == null )
                chains.Add(new List<string> { chainName, description });
        }

        public void AppendChainPlugin(string chainName, string plugin)
        {
            List<string> chain = Find(chainName);
            if ( chain != null )
                chain.Add(plugin);
        }
    }
}
