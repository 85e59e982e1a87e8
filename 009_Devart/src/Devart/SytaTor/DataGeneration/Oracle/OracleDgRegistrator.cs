/*
 * Decides which Oracle columns get a data generator. GetGeneratorInfo returns null for BFILE,
 * ROWID and UROWID columns, for the multimedia, spatial and ANY type names listed in the fields,
 * and for any data type the column type helper reports as unsupported. Every other column is
 * passed to the base registrator. The helper is resolved from the container once, in the
 * constructor.
 */
namespace Devart.SytaTor.DataGeneration.Oracle
{
    using System;
    using Devart.SytaTor.DataGeneration;
    using Devart.SytaTor.DataGeneration.Generators;
    using Devart.SytaTor.DataGeneration.Interfaces;
    using Devart.Shell;


    internal class OracleDgRegistrator : Devart.SytaTor.DataGeneration.DgRegistrator
    {

        #region Variables

        private OracleDgColumnTypeHelper columnTypeHelper;
        /// <summary>
        /// Type names matched exactly against column.DataType.Name; a column of any of these types
        /// gets no generator.
        /// </summary>
        private string[] multimediaTypes =
            {
                "ORDAUDIO",
                "ORDDICOM",
                "ORDDOC",
                "ORDIMAGE",
                "ORDVIDEO",
                "SI_AVERAGECOLOR",
                "SI_COLOR",
                "SI_COLORHISTOGRAM",
                "SI_FEATURELIST",
                "SI_POSITIONALCOLOR",
                "SI_STILLIMAGE",
                "SI_TEXTURE"
            };
        private string[] spatialTypes =
            {
                "SDO_GEOMETRY",
                "SDO_TOPO_GEOMETRY",
                "SDO_GEORASTER"
            };
        private string[] anyTypes =
            {
                "ANYDATA",
                "ANYTYPE",
                "ANYDATASET"
            };
        #endregion

        #region Constructors

        public OracleDgRegistrator(IIocContainer container)
            : base(container)
        {
            // The resolved IDgColumnTypeHelper is cast to the concrete Oracle type, so any other
            // registered implementation throws InvalidCastException here.
            columnTypeHelper = (OracleDgColumnTypeHelper)container.Resolve<IDgColumnTypeHelper>();
        }

        #endregion

        #region Methods

        public override GeneratorInfo GetGeneratorInfo(DgColumn column, string name = null)
        {
            // The name checks run before the helper, so these types are excluded even if
            // IsSupportedDataType would accept them.
            if (column.DataType.Name == "BFILE" ||
                column.DataType.Name == "ROWID" ||
                column.DataType.Name == "UROWID" ||
                IsMultimediaType(column.DataType.Name) ||
                IsSpatialType(column.DataType.Name) ||
                IsAnyType(column.DataType.Name))
            {
                return null;
            }

            if (!columnTypeHelper.IsSupportedDataType(column.DataType))
            {
                return null;
            }

            return base.GetGeneratorInfo(column, name);
        }

        /// <summary>
        /// A linear scan using ordinal, case-sensitive comparison, so a lowercase "ordimage" would
        /// not match.
        /// </summary>
        private bool IsMultimediaType(string typeName)
        {
            foreach (var t in multimediaTypes)
            {
                if (String.Equals(typeName, t))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsSpatialType(string typeName)
        {
            foreach (var t in spatialTypes)
            {
                if (String.Equals(typeName, t))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsAnyType(string typeName)
        {
            foreach (var t in anyTypes)
            {
                if (String.Equals(typeName, t))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

    }
}
