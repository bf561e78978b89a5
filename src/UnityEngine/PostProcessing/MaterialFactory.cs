/*
 * Caches one material per shader name, built on the first Get through Shader.Find and reused
 * afterwards; Dispose destroys them all and empties the cache, so later Gets rebuild them.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // This throws before anything is cached, so a missing shader is looked up again on
                // every call.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Without a slash, LastIndexOf returns -1 and Substring(0) keeps the whole name;
                // "A/B/Fog" gives "PostFX - Fog".
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials.Values)
                GraphicsUtils.Destroy(material);

            m_Materials.Clear();
        }
    }
}
