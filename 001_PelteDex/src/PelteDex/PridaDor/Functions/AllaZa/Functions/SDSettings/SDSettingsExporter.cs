using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings
{
    /// <summary>
    /// Static helper that writes settings snapshots as indented JSON under
    /// &lt;temp&gt;\AXIS\Settings, one new file per call, named by a local timestamp down to the
    /// second.
    /// </summary>
    public static class SDSettingsExporter
    {
        /// <summary>
        /// Exporta as configurações do SiteDesigner para um arquivo JSON
        /// </summary>
        /// <param name="settings">Objeto SiteDesignerSettings para exportar</param>
        /// <param name="doc">Documento atual do Revit para obter as informações do projeto</param>
        /// <returns>Caminho do arquivo JSON gerado</returns>
        public static string ExportSettingsToJson(Classes.SiteDesignerSettings.SiteDesignerSettings settings, Document doc)
        {
            // Criar o caminho do arquivo temporário
            // Gerar o timestamp no formato TIMESTAMP_DDMMYYYY_HHmm_ss (segundos separados)
            string timestamp = DateTime.Now.ToString("dd'.'MM'.'yyyy'_'HH'-'mm'-'ss");
            
            // Tentar o diretório temporário do sistema
            string tempFolder = Environment.GetEnvironmentVariable("TEMP");
            // Only a missing TEMP falls through to TMP; an empty TEMP string is kept as is and
            // never reaches the fallback.
            if (tempFolder == null)
            {
                // Path.GetTempPath is used only when neither TEMP nor TMP is set.
                tempFolder = Environment.GetEnvironmentVariable("TMP") ?? Path.GetTempPath();
            }
                
            // Criar um subdiretório para as configurações
            string settingsDir = Path.Combine(tempFolder, "AXIS", "Settings");
            // CreateDirectory does nothing if the folder already exists, so repeated exports share
            // one folder.
            Directory.CreateDirectory(settingsDir);
            
            // Nome do arquivo JSON
            string jsonFilePath = Path.Combine(settingsDir, $"SDSettings_{timestamp}.json");
            
            // Preparar dados para serialização
            var exportData = new
            {
                exportDate = DateTime.Now,
                revitDocument = doc.Title,
                docPath = doc.PathName,
                projectInfo = doc.ProjectInformation != null ? doc.ProjectInformation.UniqueId : null,
                itemCount = settings?.Settings?.items?.All?.Count ?? 0,
                items = settings?.Settings?.items?.All?.OrderBy(x => x.ElementId).Select(x => new
                {
                    cameraElementId = x.ElementId,
                    filterName = x.linkedId,  // Usando linkedId para nomear o filtro
                    cameraName = x.name
                }).ToList()
            };
            
            // Serializar para JSON com opções de formatação
            var options = new JsonSerializerOptions
            {
                WriteIndented = true
            };
            
            // Anonymous types serialize with their property names as written, so the camelCase
            // keys in the JSON come straight from the member names above.
            string jsonString = JsonSerializer.Serialize(exportData, options);
            
            // Salvar em arquivo
            File.WriteAllText(jsonFilePath, jsonString);
            
            // Two exports within the same second get the same name and the second overwrites the
            // first, since WriteAllText replaces an existing file.
            return jsonFilePath;
        }

        /// <summary>
        /// Exporta os parâmetros das câmeras para um arquivo JSON
        /// </summary>
        /// <param name="cameras">Lista de elementos de câmera selecionados</param>
        /// <param name="doc">Documento atual do Revit</param>
        /// <returns>Caminho do arquivo JSON gerado</returns>
        public static string ExportCameraParametersToJson(List<Element> cameras, Document doc)
        {
            // Criar o caminho do arquivo temporário
            // Gerar o timestamp no formato TIMESTAMP_DDMMYYYY_HHmm_ss (segundos separados)
            string timestamp = DateTime.Now.ToString("dd'.'MM'.'yyyy'_'HH'-'mm'-'ss");
            
            // Tentar o diretório temporário do sistema
            string tempFolder = Environment.GetEnvironmentVariable("TEMP");
            // Same temp-folder fallback as the settings export: only a null TEMP moves on to TMP.
            if (tempFolder == null)
            {
                tempFolder = Environment.GetEnvironmentVariable("TMP") ?? Path.GetTempPath();
            }
                
            // Criar um subdiretório para as configurações
            string settingsDir = Path.Combine(tempFolder, "AXIS", "Settings");
            Directory.CreateDirectory(settingsDir);
            
            // Nome do arquivo JSON - Mudando o prefixo para diferir de SDSettings_
            string jsonFilePath = Path.Combine(settingsDir, $"FamilySettings_{timestamp}.json");
            
            // Preparar dados para serialização
            var exportData = new
            {
                exportDate = DateTime.Now,
                revitDocument = doc.Title,
                docPath = doc.PathName,
                cameraCount = cameras.Count,
                cameras = cameras.OrderBy(a => a.Id.GetValue()).Select(a => 
                {
                    // Verificar se é uma FamilyInstance
                    FamilyInstance familyInstance = a as FamilyInstance;
                    // Non-FamilyInstance elements become null here and are dropped by the Where
                    // below, so cameraCount can be larger than the number of entries written.
                    if (familyInstance == null)
                        return null;
                    
                    // Coletar parâmetros da instância (Comentários, Flip Facing, Flip Hand, etc)
                    Dictionary<string, string> instanceParameters = new Dictionary<string, string>();
                    // Each parameter is read on its own inside a try, so one unreadable parameter
                    // does not lose the rest of the instance.
                    foreach (Parameter param in familyInstance.Parameters)
                    {
                        try 
                        {
                            string paramValue = GetParameterValueAsString(param);
                            if (!string.IsNullOrEmpty(paramValue))
                            {
                                // Parameters are keyed by display name; when two share a name the
                                // later one wins, and empty or null values are left out.
                                instanceParameters[param.Definition.Name] = paramValue;
                            }
                        }
                        catch
                        {
                            // Ignorar parâmetros que não podem ser lidos
                        }
                    }
                    
                    // Coletar parâmetros do tipo
                    Dictionary<string, string> typeAxisParameters = new Dictionary<string, string>();
                    // Same collection for the type's parameters; the type and instance
                    // dictionaries are kept apart, so a name may appear in both.
                    foreach (Parameter typeParam in familyInstance.Symbol.Parameters)
                    {
                        try
                        {
                            string typeParamValue = GetParameterValueAsString(typeParam);
                            if (!string.IsNullOrEmpty(typeParamValue))
                            {
                                typeAxisParameters[typeParam.Definition.Name] = typeParamValue;
                            }
                        }
                        catch
                        {
                            // Ignorar parâmetros que não podem ser lidos
                        }
                    }
                    
                    // Obter o Element Id da instância
                    int elementId = a.Id.GetValue();
                    
                    // Obter o UniqueId para persistência
                    string normalizedId = a.UniqueId;
                    
                    
                    // Retornar o objeto com informações da câmera
                    return new
                    {
                        elementId = elementId,
                        uniqueId = normalizedId,
                        name = a.Name,
                        family = familyInstance.Symbol?.Family?.Name,
                        type = familyInstance.Symbol?.Name,
                        levelId = familyInstance.LevelId?.GetValue() ?? 0,
                        location = GetLocationAsString(familyInstance),
                        instanceParameters = instanceParameters.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value),
                        typeParameters = typeAxisParameters.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value)
                    };
                }).Where(a => a != null).ToList()
            };
            
            // Serializar para JSON com opções de formatação
            var options = new JsonSerializerOptions
            {
                WriteIndented = true
            };
            
            string jsonString = JsonSerializer.Serialize(exportData, options);
            
            // Salvar em arquivo
            File.WriteAllText(jsonFilePath, jsonString);
            
            return jsonFilePath;
        }
        
        /// <summary>
        /// Obtém a localização da instância de família como string
        /// </summary>
        /// <param name="instance">Instância de família</param>
        /// <returns>String com coordenadas x,y,z</returns>
        private static string GetLocationAsString(FamilyInstance instance)
        {
            // Elements placed by a curve or with no location give no LocationPoint, and the
            // location is written as null.
            try
            {
                LocationPoint locationPoint = instance.Location as LocationPoint;
                if (locationPoint != null)
                {
                    XYZ point = locationPoint.Point;
                    // Coordinates are in Revit internal units with the current culture's number
                    // format, e.g. "1.5,2,0" or "1,5,2,0" under a comma-decimal culture.
                    return $"{point.X},{point.Y},{point.Z}";
                }
            }
            catch
            {
                // Ignorar se não for possível obter a localização
            }
            
            return null;
        }
        
        /// <summary>
        /// Obtém o valor do parâmetro como string
        /// </summary>
        /// <param name="parameter">Parâmetro</param>
        /// <returns>Valor do parâmetro como string</returns>
        private static string GetParameterValueAsString(Parameter parameter)
        {
            // Parameters with no value return null, so the callers leave them out.
            if (parameter == null || !parameter.HasValue)
                return null;
            
            try
            {
                switch (parameter.StorageType)
                {
                    case StorageType.String:
                        return parameter.AsString();
                        
                    case StorageType.Integer:
                        return parameter.AsInteger().ToString();
                        
                    case StorageType.Double:
                        // Ten fixed decimals in internal units, e.g. 3.28084 gives "3.2808400000";
                        // the current culture picks the decimal separator.
                        return parameter.AsDouble().ToString("F10");
                        
                    case StorageType.ElementId:
                        // Writes the raw id number; a parameter pointing at no element produces
                        // the invalid-id value, not null.
                        return parameter.AsElementId().GetValue().ToString();
                        
                    default:
                        return parameter.AsValueString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Remove informações sensíveis de um caminho de arquivo
        /// </summary>
        /// <param name="path">O caminho do arquivo original</param>
        /// <returns>O caminho do arquivo sem os segmentos que começam com AX</returns>
        private static string RemoveSensitivePathInformation(string path)
        {
            // Null or empty input comes back unchanged.
            if (string.IsNullOrEmpty(path))
                return path;
                
            // Regex para encontrar segmentos que começam com AX (case insensitive)
            Regex axRegex = new Regex(@"\b[Aa][Xx]", RegexOptions.IgnoreCase);
            
            // Verificar se o caminho contém algum segmento AX
            if (axRegex.IsMatch(path))
            {
                // Dividir o caminho em segmentos
                string[] segments = path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                
                // Filtrar e recombinar o caminho, removendo segmentos AX
                var filteredSegments = segments
                    .Where(s => !axRegex.IsMatch(s))
                    .ToList();
                
                // Segments are joined with the platform separator, so forward slashes in the input
                // come out as backslashes on Windows. Dropping the drive segment, e.g. "AX:",
                // would turn the result into a relative path.
                return string.Join(Path.DirectorySeparatorChar.ToString(), filteredSegments);
            }
            
            return path;
        }
    }
}
