/*
 * Writes diagnostic text one line at a time through a caller-supplied logging action: dictionary
 * entries as quoted key-value pairs, sequence items by ToString, and nodes gated by a node
 * predicate and a feature predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  public static class LogHelper
  {
    public static void WriteDictionary<TKey, TValue>(IDictionary<TKey, TValue> dict, Action<string> logFunc)
    {
      foreach (var it in dict)
      {
        logFunc(string.Format("'{0}' => '{1}'", it.Key, it.Value));
      }
    }

    public static void WriteSequence<T>(this IEnumerable<T> items, Action<string> logFunc)
    {
      foreach (var it in items)
      {
        logFunc(it.ToString());
      }
    }

    public static void WriteNode(INode node, Func<INode, bool> nodeFilter, Func<IFeature, bool> featureFilter, Action<string> logFunc)
    {
      if (!nodeFilter(node))
      {
        return;
      }

      logFunc("Node ID:" + node.Id);

      // Features are written in ascending FeatureID order, each as a header line with its runtime
      // type name and ID, followed by its own formatted lines, or by ToString when it has no
      // formatter.
      foreach (var feature in node.GetFeatures().OrderBy(it => it.FeatureID))
      {
        if (!featureFilter(feature))
        {
          continue;
        }

        var csn = feature.GetType().Name;
        var csText = feature as IFeatureFormatter;
        logFunc("Feature: " + csn + " (ID " + feature.FeatureID + ")");

        if (csText != null)
        {
          csText.FormatForLog().ForEachItem(logFunc);
        }
        else
        {
          logFunc(feature.ToString());
        }
      }
    }
  }
}
