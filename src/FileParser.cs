/*
 * Converts SimpleJSON nodes into package descriptors and Level objects. ParsePackages reads the
 * "packages" array into one INKdPackage per element. ParseLevel fills a new Level in a fixed
 * order: grid size, optional messages, the color palette, the per-cell colors, the pieces and the
 * steps. The palette must be parsed before the cell colors, because each cell color is looked up
 * in the palette by index.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class FileParser
{
    public FileParser()
    {}

    //----------------------- Level Info Parsing -------------
    public static List<INKdPackage> ParsePackages(JSONNode _packagesJson)
    {
        List<INKdPackage> list = new List<INKdPackage>();
        // Packages are appended in array order, so list positions follow the JSON order.
        foreach (JSONNode packageJson in _packagesJson["packages"].AsArray)
        {
            INKdPackage package = new INKdPackage();
            package.packageName_ = (string)packageJson["name"];
            package.description_ = (string)packageJson["description"];
            package.filePrefix_ = (string)packageJson["filePrefix"];
            package.totalLevels_ = packageJson["levels"].AsInt;
            package.packageUID_ = packageJson["packageUID"].AsInt;
            list.Add(package);
        }
        return list;
    }

    //----------------------- Level Parsing -------------
    public static Level ParseLevel(JSONNode _levelJson)
    {
        Level level = new Level();

        //GridSize
        level.gridSize_ = _levelJson["gridSize"].AsInt;

        //Messages
        if (_levelJson["messages"] != null)
        {
            foreach (var j in _levelJson["messages"].AsArray)
            {
                level.messages_.Add((string)j);
            }
        }

        //ColorTypes
        foreach (var col in _levelJson["colorsTypes"].AsArray)
        {
            // Each palette entry is an [r, g, b] triple of 0–255 integers scaled to 0–1, with
            // alpha fixed at 1; for example [255, 128, 0] gives r 1, g about 0.502 and b 0.
            Color color = new Color();
            color.r = col[0].AsInt / 255f;
            color.g = col[1].AsInt / 255f;
            color.b = col[2].AsInt / 255f;
            color.a = 1;

            level.colorTypes_.Add(color);
        }

        //Colors
        foreach (var col in _levelJson["colors"].AsArray)
        {
            // Cell colors are palette indices, so an index outside colorTypes_ throws. The
            // resolved Color and the raw index go into parallel lists, keeping colors_[i] and
            // colorsValues_[i] for the same cell.
            int value = col.AsInt;
            level.colors_.Add(level.colorTypes_[value]);
            level.colorsValues_.Add(value);
        }

        // Pieces
        foreach (var pcs in _levelJson["pieces"].AsArray)
        {
            // A piece has a starting quantity and a list of [x, y] grid positions making up its
            // shape.
            Piece piece = new Piece();
            piece.initialQuantity_ = pcs["quantity"].AsInt;
            foreach (var pos in pcs["positions"].AsArray)
            {
                GridPosition position = new GridPosition();
                position.x_ = pos[0].AsInt;
                position.y_ = pos[1].AsInt;
                piece.blocks_.Add(position);
            }
            level.pieces_.Add(piece);
        }

        //Steps
        foreach (var stp in _levelJson["steps"].AsArray)
        {
            // A step keeps three integers exactly as read: piece number, grid position number and
            // color number. Nothing here checks them against the pieces or the palette.
            Step st = new Step();
            st.pieceNumber_ = stp["piece"].AsInt;
            st.gridPositionNumber_ = stp["position"].AsInt;
            st.colorNumber_ = stp["color"].AsInt;
            level.steps_.Add(st);
        }

        return level;
    }
}
