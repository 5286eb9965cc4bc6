/*
 * Repository of NumberingSetupConfiguration records kept in a folder named "Numbering Setup
 * Configurations" under the metric or imperial component library path.
 */
using System.IO;
using AlvoNo.Repository.Repositories.Implementations;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
public class NumberingSetupRepositoryFromLibrary : GenericRepository<NumberingSetupConfiguration> {
    public NumberingSetupRepositoryFromLibrary()
        : base(true) { }
    public override string GetPath() => Path.Combine(ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "Numbering Setup Configurations");
}
