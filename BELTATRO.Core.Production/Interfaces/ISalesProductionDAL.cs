/*
 * Declares the data-access contract for sales productions and the two attribute records attached
 * to each. Product attributes cover two materials, coating, paper tube and foil; process
 * attributes cover equipment, cylinders, spacing, roll, cutting and printing settings. All calls
 * work in raw ids, nullable numbers and strings, and return DataSets, a DataTable or ids. The
 * attribute inserts take a nullable salesProductionID, the same type InsertSalesProduction
 * returns, so the id from that insert can be passed straight on.
 */
using System;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface ISalesProductionDAL
    {
        DataSet GetSalesProductionListByPage(uint pageNumber, uint pageRowCount);

        DataSet GetSalesLineListByPage(uint pageNumber, uint pageRowCount);
        DataSet GetSalesProductionListBySalesLine(int salesLineID);
        /// <summary>
        /// salesProductionID is nullable here and in the process-attribute read, so the call can be
        /// made with only a product id.
        /// </summary>
        DataSet GetProductionProductAttributeByProductID(int? salesProductionID, int productID);
        DataSet GetProductionProcessAttributeByProductID(int? salesProductionID, int productID);
        /// <summary>
        /// Returns int? rather than int, unlike the attribute inserts, so the caller must handle a
        /// null result.
        /// </summary>
        int? InsertSalesProduction(int salesOrderID, int salesLineID, int productID, double? qtyRequested, DateTime? dueDate, int? productionStatusID, int appUserID);

        /// <summary>
        /// Takes a nullable salesProductionID as its first argument, matching what
        /// InsertSalesProduction returns.
        /// </summary>
        void UpdateSalesProduction(int? salesProductionID, int salesOrderID, int salesLineID, int productID, double? qtyRequested, DateTime? dueDate, int? productionStatusID, int appUserID);

        /// <summary>
        /// Each material has the same run of fields: type, backsheet, adhesive and vendor ids,
        /// width, height, number of colors, material width, a CMYK flag and ten color strings.
        /// Every value except the two CMYK flags and appUserID is nullable or a string.
        /// </summary>
        int InsertProductionProductAttribute(int? salesProductionID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID,
            double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK,
            string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10,
            int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID,
            double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK,
            string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10,
            string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil,
            int appUserID);

        /// <summary>
        /// Takes the same fields as the insert in the same order, preceded by the non-nullable
        /// productionProductAttributeID. An argument list built for the insert only needs the id
        /// added in front.
        /// </summary>
        void UpdateProductionProductAttribute(int productionProductAttributeID,
                                                int? salesProductionID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID,
                                                double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK,
                                                string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10,
                                                int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID,
                                                double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK,
                                                string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10,
                                                string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil,
                                                int appUserID);

        /// <summary>
        /// spaceHorizental is spelled as declared here and in the update, so callers using named
        /// arguments must use that spelling.
        /// </summary>
        int InsertProductionProcessAttribute(int? salesProductionID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3,
                                    double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet,
                                    string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID);

        /// <summary>
        /// Uses the same fields and order as InsertProductionProcessAttribute, preceded by the
        /// non-nullable productProcessAttributeID.
        /// </summary>
        void UpdateProductionProcessAttribute(int productProcessAttributeID,
                                            int? salesProductionID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3,
                                            double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet,
                                            string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID);


        DataSet GetSalesProductionByProductionOrderID(int productionOrderID);
        /// <summary>
        /// Unlike the other reads, takes the from and to due dates as non-nullable DateTime values
        /// and returns a single DataTable.
        /// </summary>
        DataTable GetSalesProductions(int productID, int customerID, string salesOrderNumber, DateTime fromDueDate, DateTime toDueDate);
    }
}
